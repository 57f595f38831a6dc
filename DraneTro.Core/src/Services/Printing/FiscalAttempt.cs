namespace DraneTro.Core.Services.Printing;

/// <summary>
/// One fiscal print attempt against a printer, as the device journal of record sees it.
/// </summary>
public sealed record FiscalAttempt(
    Guid Id,
    Guid OrderId,
    Guid? ReceiptId,
    decimal Total,
    FiscalAttemptState State,
    string? FiscalNumber,
    string? Error,
    DateTime StartedAtUtc)
{
    /// <summary>
    /// The device printed and returned a fiscal number, but no report has been recorded yet.
    /// </summary>
    public bool AwaitsReport => State == FiscalAttemptState.Printed;

    /// <summary>True while the outcome of the attempt is not known.</summary>
    public bool IsUncertain => State is FiscalAttemptState.Printing or FiscalAttemptState.Unknown;
}
