namespace DraneTro.Mobile.ViewModels.Base;

/// <summary>
/// Marker for the shell — the root that hosts the workspaces.
/// </summary>
public partial interface IBaseShellViewModel : IBaseViewModel
{
}

/// <summary>
/// ViewModel for a kept, hidden shell page: resolved once and cached, and
/// rebound on every show.
/// </summary>
public interface IKeptShellViewModel : IBaseShellViewModel
{
    /// <summary>
    /// Warms caches for the hidden page — best effort, completes with the warm.
    /// </summary>
    Task PrewarmAsync();

    /// <summary>
    /// The host parked this page. Must be cheap: stop timers, release scratch
    /// state, leave the UI idle.
    /// </summary>
    void OnHidden();

    /// <summary>
    /// The page must forget its last position, so the next open recomposes it
    /// as if launched fresh.
    /// </summary>
    void StartOver();

    /// <summary>
    /// Hide, never evict (default true) — the whole point of keeping it.
    /// </summary>
    bool CanStayHidden => true;

    /// <summary>
    /// Override to declare the theme as a refresh dependency.
    /// </summary>
    bool RewarmsAfterThemeChange => false;
}
