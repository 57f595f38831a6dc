namespace DraneTro.PrintAgent.Printers;

/// <summary>
/// Success with no ErrorMessage comes only from Ok; Fail and Unknown always carry a message.
/// </summary>
public record PrintResult(bool Success, string? ErrorMessage = null, string? FiscalNumber = null, string? DeviceUniqueNumber = null)
{
    public static PrintResult Ok(string? fiscalNumber = null, string? deviceUniqueNumber = null)
        => new(true, FiscalNumber: fiscalNumber, DeviceUniqueNumber: deviceUniqueNumber);
    public static PrintResult Fail(string msg) => new(false, msg);

    /// <summary>
    /// Delivery outcome is uncertain: the receipt may already have printed, so it must not simply be sent again.
    /// </summary>
    public bool OutcomeUnknown { get; init; }

    /// <summary>
    /// Unknown still reports Success false, so callers must check OutcomeUnknown before retrying a
    /// failed print.
    /// </summary>
    public static PrintResult Unknown(string msg)
        => new(false, msg + " The receipt may have printed — check the printer before printing it again.") { OutcomeUnknown = true };
}
