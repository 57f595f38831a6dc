namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// How one printer is physically reached.
/// </summary>
public enum PrinterTransportKind
{
    /// <summary>Raw ESC/POS bytes over TCP.</summary>
    Tcp = 1,

    /// <summary>ESC/POS over Bluetooth SPP.</summary>
    Bluetooth = 2,

    /// <summary>ESC/POS over a USB OTG cable.</summary>
    Usb = 3,

    /// <summary>A printer queue installed in the operating system, named by the target's Address.</summary>
    Installed = 4,
}

/// <summary>
/// Outcome of the runtime permission prompt the worker Print Agent needs to reach printers.
/// </summary>
public enum PrintAgentPermissionResult
{
    /// <summary>Every permission the support service depends on is held.</summary>
    Granted,

    /// <summary>A platform permission was refused; printing may be unavailable.</summary>
    Denied,

    /// <summary>
    /// Printer access is granted, but notifications are off.
    /// </summary>
    GrantedWithoutNotifications,
}
