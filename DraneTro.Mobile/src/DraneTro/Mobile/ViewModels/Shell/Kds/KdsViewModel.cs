/*
 * Hosts a web-based kitchen display board in an embedded web view and keeps its sign-in alive. The
 * board opens in two page loads. First a seed page on the board's origin loads, and a script
 * writes the session into it: user, organization, token, theme and language. Then the board page
 * loads, and `_step` tracks which of these page-loaded events is expected. `ShouldLoad` consumes
 * host events sent from the page and keeps navigation on the board's scheme, host and port. A
 * periodic watch reissues the session shortly before the handed-over token expires, and a
 * not-authenticated event from the board starts the same reissue, throttled to one per minute.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.Services.WebHandoff;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Services;
using DraneTro.Mobile.Services.Auth;
using DraneTro.Mobile.Services.Config;
using DraneTro.Mobile.Services.Theme;
using DraneTro.Mobile.ViewModels.Base;
using DraneTro.Mobile.Views.Shell.Kds;
using System.Diagnostics.CodeAnalysis;

namespace DraneTro.Mobile.ViewModels.Shell.Kds;

public partial class KdsViewModel : BaseShellViewModel, IKdsViewModel
{
    private readonly IProfileService _profileService;
    private readonly IWebAppConfig _webApp;

    public KdsViewModel(IKdsView kdsView, IProfileService profileService, IWebAppConfig webApp) : base(kdsView)
    {
        _profileService = profileService;
        _webApp = webApp;
        // Starting at MinValue means the first NotAuthenticated event is never throttled.
        _lastRecovery = DateTime.MinValue;
    }

    [AllowNull]
    [MaybeNull]
    private ILocalizationService Localization => GetService<ILocalizationService>();

    [AllowNull]
    [MaybeNull]
    private ITokenProvider Tokens => GetService<ITokenProvider>();

    [AllowNull]
    [MaybeNull]
    private AuthSessionRefresher Refresher => GetService<AuthSessionRefresher>();

    [AllowNull]
    [MaybeNull]
    private IThemeService Theme => GetService<IThemeService>();

    public override string HeaderTitle => Localization["nav.kds"];

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsPageLoading))]
    [NotifyPropertyChangedFor(nameof(IsFailed))]
    private KdsPageState _state;

    public bool IsPageLoading => State == KdsPageState.Loading;

    public bool IsFailed => State == KdsPageState.Failed;

    /// <summary>
    /// The refresher must guarantee this much remaining validity before a token is handed over.
    /// With the 3-minute lead, the board keeps a given token for at least 7 minutes before the
    /// watch replaces it.
    /// </summary>
    private static readonly TimeSpan MinimumValidity = TimeSpan.FromMinutes(10);

    // So the new token lands while the old one is still good.
    private static readonly TimeSpan ReissueLead = TimeSpan.FromMinutes(3);

    /// <summary>
    /// The watch can notice the lead window up to 15 seconds late, which still leaves most of the
    /// 3-minute lead.
    /// </summary>
    private static readonly TimeSpan WatchInterval = TimeSpan.FromSeconds(15);

    private static readonly TimeSpan MinimumRecoveryGap = TimeSpan.FromMinutes(1);

    private enum Step { None, Seeding, ShowingBoard }

    // Which load is in flight.
    private Step _step;
    /// <summary>
    /// Set only after a successful seed; the watch reads it only in Ready state, which is reached
    /// only through a successful seed.
    /// </summary>
    private DateTime _handedOverExpiry;
    private DateTime _lastRecovery;
    private CancellationTokenSource _watchCts;
    /// <summary>
    /// Makes `LoadDataAsync` run once per instance; later attempts go through `Retry`.
    /// </summary>
    private bool _started;

    /// <summary>
    /// Null when the view reference has no target, in which case the `Load` calls below do nothing.
    /// </summary>
    private IKdsView Web => View?.TryGetTarget(out var view) == true ? view as IKdsView : null;

    /// <summary>
    /// Trimming avoids a doubled slash, so a base ending in '/' plus "/kds" still yields one
    /// separator.
    /// </summary>
    private string Url(string path) => _webApp.WebAppUrl.TrimEnd('/') + path;

    public override async Task LoadDataAsync()
    {
        if (_started)
            return;
        _started = true;

        await OpenBoardAsync();
        StartWatching();
    }

    /// <summary>
    /// Loaded first so the seed script runs on the board's origin before the board itself loads.
    /// </summary>
    private const string SeedPath = "/robots.txt";

    private const string BoardPath = "/kds";

    private const string ShellQueryKey = "shell";

    [RelayCommand]
    private Task Retry() => OpenBoardAsync();

    private async Task OpenBoardAsync()
    {
        if (IsDisposed) return;

        State = KdsPageState.Loading;

        // Disposal is rechecked after the await because the page may close while the refresh runs.
        var fresh = await Refresher.EnsureFreshAsync(MinimumValidity);
        if (IsDisposed) return;

        if (!fresh)
        {
            State = KdsPageState.Failed;
            return;
        }

        // `_step` is set before `Load` so the resulting page-loaded event is recognised as the
        // seed load.
        _step = Step.Seeding;
        Web?.Load(Url(SeedPath));
    }

    public bool ShouldLoad(string url)
    {
        // Host events arrive as navigation URLs; they are handled here and the navigation is
        // cancelled.
        if (WebEmbedding.TryParseHostEvent(url, out var hostEvent))
        {
            OnHostEvent(hostEvent);
            return false;
        }

        // Same origin as the board only.
        if (string.IsNullOrEmpty(url) || url.StartsWith("about:", StringComparison.OrdinalIgnoreCase))
            return true;

        // Unparsable URLs are blocked. A URL on the same host but a different port is also
        // blocked, because all three parts must match.
        return Uri.TryCreate(url, UriKind.Absolute, out var target)
            && Uri.TryCreate(_webApp.WebAppUrl, UriKind.Absolute, out var board)
            && string.Equals(target.Scheme, board.Scheme, StringComparison.OrdinalIgnoreCase)
            && string.Equals(target.Host, board.Host, StringComparison.OrdinalIgnoreCase)
            && target.Port == board.Port;
    }

    private void OnHostEvent(HostEvent hostEvent)
    {
        if (IsDisposed) return;

        // Other host events are ignored.
        if (hostEvent == HostEvent.NotAuthenticated)
        {
            // The throttle bounds recovery so a board that never sheds the check falls
            // back to the failed state instead of reissuing forever.
            if (DateTime.UtcNow - _lastRecovery < MinimumRecoveryGap)
            {
                // Clearing `_step` makes any page load still in flight be ignored.
                _step = Step.None;
                State = KdsPageState.Failed;
                return;
            }

            _lastRecovery = DateTime.UtcNow;
            ReissueAsync().Forget();
        }
    }

    public void OnPageLoaded(string url, bool succeeded)
    {
        if (IsDisposed) return;
        OnPageLoadedAsync(succeeded).Forget();
    }

    private async Task OnPageLoadedAsync(bool succeeded)
    {
        // `Step.None` means no load started by this view model is pending, so in-page navigations
        // do not change State.
        var step = _step;
        if (step == Step.None)
            return;

        if (!succeeded)
        {
            _step = Step.None;
            State = KdsPageState.Failed;
            return;
        }

        switch (step)
        {
            case Step.Seeding:
                // After the seed page loads, the session is written into it; only on success does
                // the board load.
                if (!await SeedAsync())
                {
                    _step = Step.None;
                    State = KdsPageState.Failed;
                    return;
                }

                ShowBoard();
                break;

            // The board has loaded; `Step.None` plus Ready is the condition the watch waits for.
            case Step.ShowingBoard:
                _step = Step.None;
                State = KdsPageState.Ready;
                break;
        }
    }

    private void ShowBoard()
    {
        // Set before loading so the board's page-loaded event maps to `ShowingBoard`.
        _step = Step.ShowingBoard;
        // Named fresh per load.
        var path = $"{BoardPath}?{ShellQueryKey}={DateTime.UtcNow.Ticks}";
        Web?.Load(WebEmbedding.Url(_webApp.WebAppUrl, path));
    }

    private async Task<bool> SeedAsync()
    {
        var user = _profileService.CurrentUser;
        var accessToken = Tokens.GetAccessToken();
        // Fails without a user, a non-empty access token, a token expiry or a live view.
        if (user == null || string.IsNullOrEmpty(accessToken) ||
            Tokens.GetTokenExpiry() is not { } expiry ||
            Web is not { } web)
            return false;

        var script = WebSessionHandoff.SeedScript(
            WebSessionHandoff.SessionJson(user, _profileService.OrganizationSlug, accessToken, expiry),
            Theme.IsDark, Localization.CurrentLanguage);

        string result;
        try
        {
            result = WebSessionHandoff.ScriptResult(await web.RunScriptAsync(script));
        }
        catch (Exception e)
        {
            // Record why before the failed state hides it.
            e.TrackError();
            return false;
        }

        // Only the exact "ok" result counts as a successful handoff.
        if (result != "ok")
            return false;

        // Stored in UTC for comparison with `DateTime.UtcNow` in the watch.
        _handedOverExpiry = expiry.ToUniversalTime();
        return true;
    }

    // Fresh tokens ship through storage, so each reissue hands a new one over and
    // reloads onto it.
    private async Task ReissueAsync()
    {
        if (IsDisposed) return;

        var fresh = await Refresher.EnsureFreshAsync(MinimumValidity);
        if (IsDisposed) return;

        if (!fresh)
        {
            State = KdsPageState.Failed;
            return;
        }

        // The script runs on whatever page is currently loaded. If it fails, `OpenBoardAsync`
        // reloads the seed page and repeats the full sequence.
        var wrote = await SeedAsync();
        if (IsDisposed) return;

        if (wrote)
            ShowBoard();
        else
            await OpenBoardAsync();
    }

    private void StartWatching()
    {
        // Any earlier watch is cancelled before it is replaced, so only one loop runs.
        _watchCts?.Cancel();
        _watchCts = new CancellationTokenSource();
        WatchAsync(_watchCts.Token).Forget();
    }

    private async Task WatchAsync(CancellationToken token)
    {
        // The timer is not awaited while `ReissueAsync` runs, so a long reissue delays the next
        // check instead of overlapping it.
        using var timer = new PeriodicTimer(WatchInterval);
        try
        {
            while (await timer.WaitForNextTickAsync(token))
            {
                // A timer inside the seed/load window would act on a handoff that has
                // not completed.
                if (!IsDisposed && State == KdsPageState.Ready && _step == Step.None && DateTime.UtcNow >= _handedOverExpiry - ReissueLead)
                    await ReissueAsync();
            }
        }
        catch (OperationCanceledException) { }
    }

    public string WebOrigin => _webApp.WebAppUrl.TrimEnd('/');

    protected override void Dispose(bool disposing)
    {
        // Stops the watch, and clears `_step` so late page-loaded events are ignored.
        _watchCts?.Cancel();
        _watchCts?.Dispose();
        _watchCts = null;
        _step = Step.None;
        base.Dispose(disposing);
    }
}
