namespace DraneTro.Core.Services.Auth;

/// <summary>
/// Outcome of an offline PIN verification.
/// <para>
/// Lockout is enforced client-side (5 attempts): an offline device cannot rely on server-side
/// <c>failed_attempts</c>, so a stolen device must not be a free PIN oracle.
/// </para>
/// </summary>
public readonly record struct OfflinePinResult(OfflinePinOutcome Outcome, int AttemptsRemaining)
{
    /// <summary>
    /// Only Ok counts as success; WrongPin, LockedOut, Expired and NotEnrolled all fail.
    /// </summary>
    public bool IsSuccess => Outcome == OfflinePinOutcome.Ok;
}
