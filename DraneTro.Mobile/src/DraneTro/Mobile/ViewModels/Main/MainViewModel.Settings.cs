using Microsoft.Extensions.DependencyInjection;
using DraneTro.Api.Services;
using DraneTro.Core;
using DraneTro.Core.Services.Auth;
using DraneTro.Lib.Extensions;
using DraneTro.Mobile.Services.Navigation;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;

namespace DraneTro.Mobile.ViewModels.Main;

public partial class MainViewModel
{
    /// <summary>
    /// Wait before the order-entry warm-up starts, and the poll interval while it waits for a
    /// pause.
    /// </summary>
    private static readonly TimeSpan WarmUpDelay = TimeSpan.FromSeconds(1);
    private static readonly TimeSpan WarmUpPoll = TimeSpan.FromMilliseconds(250);

    public override void OnAppearing()
    {
        base.OnAppearing();
        // Only the first appearance opens a section; later appearances keep the current one.
        if (!_sectionOpened) OpenFirstSectionAsync().Forget();
    }

    private async Task OpenFirstSectionAsync()
    {
        // Without an intent the shell starts on Workspace.
        var target = Intent?.Section ?? ShellSection.Workspace;
        await NavigateToAsync(target, Intent?.PayingOrderId);

        // No warm-up when the user cannot create orders or order entry is already open.
        if (!CanCreateOrder || target == ShellSection.NewOrder) return;

        // One-time warm-up: after a short delay, build a hidden OrderEntry once
        // the app has been idle a beat and the user isn't somewhere busy.
        // Every poll re-checks — opening NewOrder meanwhile cancels the build.
        await Task.Delay(WarmUpDelay);
        await NavigationService!.PrewarmShellViewAsync<IOrderEntryViewModel>(WaitForWarmUpPauseAsync);
    }

    // How long the app must sit without user activity before the optional
    // OrderEntry warm-up may start work (it should never make a busy app busy).
    private const double WarmUpIdleSeconds = 2.5;

    /// <summary>
    /// Blocks until the app is idle, unlocked, and has no drawer, modal or loading overlay up.
    /// Returns false when the warm-up should be abandoned (disposed, or order entry opened
    /// meanwhile).
    /// </summary>
    private async Task<bool> WaitForWarmUpPauseAsync()
    {
        while (!IsDisposed && CurrentSection != ShellSection.NewOrder
               && (_isLocked || userActivity.SecondsSinceActivity < WarmUpIdleSeconds
                   || IsSidebarOpen || IsSectionModalOpen || IsSectionLoading))
            await Task.Delay(WarmUpPoll);
        return !IsDisposed && CurrentSection != ShellSection.NewOrder;
    }

    public override async Task LoadDataAsync()
    {
        // Hydrate module flags from the server (no-op once loaded) so CanSeeKds
        // reflects the backoffice toggle.
        var (settingsService, scope) = DependencyResolver.GetServiceWithScope<SettingsService>();
        // The scoped settings service is disposed once module flags are loaded.
        using (scope)
            await moduleService.EnsureLoadedAsync(settingsService);
        // CanSeeKds is computed from the module service, so its binding must be refreshed by hand.
        OnPropertyChanged(nameof(CanSeeKds));

        // Arm the shell auto-lock.
        ShellLock.Attach(this);

        // Remove then add keeps exactly one subscription when LoadDataAsync runs more than once.
        userActivity.InactivityElapsed -= OnInactivityElapsed;
        userActivity.InactivityElapsed += OnInactivityElapsed;

        // Device lock settings (Settings ▸ General) retune both timers live.
        // Detach first: the per-scope MainViewModel instances must not stack
        // reconcile handlers behind the long-lived service.
        deviceSettings.Changed -= ApplyLockWindow;
        DetachHeader();
        deviceSettings.Changed += ApplyLockWindow;

        ShellNavigator!.SectionRequested -= OnSectionRequested;
        ShellNavigator!.SectionRequested += OnSectionRequested;
        ShellNavigator!.RestartRequested -= OnRestartRequested;
        ShellNavigator!.RestartRequested += OnRestartRequested;

        ThemeService!.StateChanged -= OnThemeChanged;
        ThemeService!.StateChanged += OnThemeChanged;
        // Pushes the current theme and offline state to bindings once, since no change event may
        // arrive.
        OnThemeChanged();

        Reachability!.Changed -= OnReachabilityChanged;
        Reachability!.Changed += OnReachabilityChanged;
        OnReachabilityChanged();

        ApplyLockWindow();
    }

    private void OnSectionRequested(ShellSection section)
        => NavigateToAsync(section).Forget();

    // Restart requests only apply to the current section.
    private void OnRestartRequested(ShellSection section)
    {
        // Ignored while the section is still loading, so a restart cannot overlap its own opening.
        if (section != CurrentSection || IsSectionLoading) return;
        NavigateToAsync(section, confirmedLeave: true, restart: true).Forget();
    }

    // The idle window is resolved from the module and device lock settings;
    // the timer stays off when the policy grants no window.
    private void ApplyLockWindow()
    {
        var window = DeviceLockPolicy.Resolve(
            moduleService.IsAutoLockEnabled, moduleService.InactivityTimeoutSeconds,
            deviceSettings.AutoLockMode, deviceSettings.AutoLockTimeoutSeconds);
        // Stop before Start so a retuned window replaces the running timer instead of adding
        // another.
        userActivity.Stop();
        if (window.Enabled) userActivity.Start(window.Enabled, window.TimeoutSeconds);
    }
}
