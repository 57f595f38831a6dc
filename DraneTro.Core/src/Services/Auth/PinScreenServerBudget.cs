namespace DraneTro.Core.Services.Auth;

/// <summary>
/// How long one PIN-screen sign-in may touch the network at all
/// (docs/product-specs/local-print-agent.md §6.2, §9.5).
///
/// The screen spends it on exactly one question — is my organization's cloud
/// there — and then answers from the truth this device already holds.
///
/// None when there is no internet to ask — the offline branch must decide at
/// once.
/// </summary>
public static class PinScreenServerBudget
{
    /// <summary>
    /// Any access level not listed, including Internet and Unknown, gets the full budget.
    /// </summary>
    public static TimeSpan For(Microsoft.Maui.Networking.NetworkAccess access) => access switch
    {
        Microsoft.Maui.Networking.NetworkAccess.None => TimeSpan.Zero,
        Microsoft.Maui.Networking.NetworkAccess.ConstrainedInternet or Microsoft.Maui.Networking.NetworkAccess.Local => WithoutInternet,
        _ => WithInternet,
    };

    /// <summary>Internet reachable — the full timeout (platform.md §13).</summary>
    public static readonly TimeSpan WithInternet = TimeSpan.FromSeconds(5);

    /// <summary>Routable but not reachable — the short timeout (platform.md §13).</summary>
    public static readonly TimeSpan WithoutInternet = TimeSpan.FromSeconds(2);
}
