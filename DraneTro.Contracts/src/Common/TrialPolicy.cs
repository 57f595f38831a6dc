namespace DraneTro.Contracts.Common;

/// <summary>
/// Trial policy, shared by the server and all UIs.
///
/// Every newly registered restaurant starts a 14-day trial from registration.
/// </summary>
public static class TrialPolicy
{
    /// <summary>Length of the unpaid self-serve trial, in days, from registration.</summary>
    public const int TrialDays = 14;

    /// <summary>
    /// Days before trial expiry on which a tenant is warned.
    /// </summary>
    public const int WarningDays = 3;

    /// <summary>The trial expiry instant for a tenant that registered at <paramref name="registeredAtUtc"/>.</summary>
    public static DateTime ExpiryFrom(DateTime registeredAtUtc) =>
        registeredAtUtc.AddDays(TrialDays);
}
