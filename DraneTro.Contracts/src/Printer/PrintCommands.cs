using System.Text.Json.Serialization;

namespace DraneTro.Contracts.Printer;

/// <summary>
/// Kind of document a print job produces.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum PrintJobType
{
    /// <summary>
    /// Serialized by name; the value 8 is not used.
    /// </summary>
    FiscalReceipt = 1,
    PreCheck = 2,
    KitchenOrder = 3,
    TestPrint = 4,
    FiscalStorno = 5,
    DailyReport = 6,
    ReturnProtocol = 7,
    InvoicePrintout = 9,
}

/// <summary>
/// Where a print job stands.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum PrintJobStatus
{
    /// <summary>
    /// Serialized by name.
    /// </summary>
    Pending = 1,
    Claimed = 2,
    Completed = 3,
    Failed = 4,
}

/// <summary>
/// VAT category of a fiscal receipt line.
/// </summary>
public enum FiscalVatCategory
{
    /// <summary>
    /// Each name carries its VAT rate in percent, D0 being zero-rated and distinct from Exempt.
    /// </summary>
    A23 = 1,
    B8 = 2,
    C5 = 3,
    D0 = 4,
    Exempt = 5,
}

/// <summary>
/// Kind of a printed return protocol.
/// </summary>
public enum ReturnProtocolKind
{
    Return = 1,
    Complaint = 2,
    ObviousError = 3,
}
