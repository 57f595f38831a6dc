using System.Collections.Immutable;
using System.Text.Json.Serialization;

namespace DraneTro.Contracts.Printer;

/// <summary>
/// Vendor of a non-fiscal kitchen printer.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum KitchenPrinterVendor
{
    /// <summary>
    /// Serialized by name, so renaming a member breaks stored and exchanged data while renumbering
    /// does not.
    /// </summary>
    EscPos = 1,
    Office = 2,
    Other = 99,
}

/// <summary>
/// How a printer is connected.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ConnectionType
{
    /// <summary>
    /// Serialized by name like the other printer enums.
    /// </summary>
    TcpIp = 1,
    Serial = 2,
    Usb = 3,
    Bluetooth = 4,
}

/// <summary>
/// Vendor of a fiscal printer.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum FiscalPrinterVendor
{
    /// <summary>
    /// Other is 99, which leaves room for vendors added later.
    /// </summary>
    Posnet = 1,
    Novitus = 2,
    Elzab = 3,
    Other = 99,
}
