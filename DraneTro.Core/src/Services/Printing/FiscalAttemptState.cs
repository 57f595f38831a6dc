namespace DraneTro.Core.Services.Printing;

/// <summary>
/// Where a fiscal print attempt stands. Stored as its number in the device journal.
/// </summary>
public enum FiscalAttemptState
{
    /// <summary>Sent to the printer; the outcome is not known yet.</summary>
    Printing,
    Printed,
    Failed,
    Unknown,
    /// <summary>Printed and reported to the server.</summary>
    Reported,
}
