/*
 * Holds the main shell's screen state: the header band, offline banner, theme, sidebar pinning and
 * collapse, the current section, menu permissions, leave confirmation and inactivity handling.
 * Most services are resolved on access through DependencyResolver.GetService with a nullable
 * backing field passed by reference, alongside those injected through the constructor. Many values
 * are computed, so their change notices come from NotifyPropertyChangedFor attributes or from
 * explicit OnPropertyChanged calls in event handlers. The header mirrors one followed section,
 * held by a weak reference in _headerSource. Dispose removes the handlers that LoadDataAsync
 * attaches and stops the inactivity timer.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Core;
using DraneTro.Core.Services;
using DraneTro.Core.Services.Auth;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.Services.Settings;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Services;
using DraneTro.Mobile.Services.Navigation;
using DraneTro.Mobile.ViewModels.Base;
using DraneTro.Mobile.Views.Main;

namespace DraneTro.Mobile.ViewModels.Main;

/// <summary>The page is the shell it drives; the services are the ones it holds directly.</summary>
public partial class MainViewModel(IMainPage page, IProfileService profileService, IAuthenticationService authenticationService,
    ModuleService moduleService, IUserActivityService userActivity, IDeviceSettingsService deviceSettings)
    : BaseViewModel<MainIntent>(page), IMainViewModel, ILockableShell
{
    /// <summary>
    /// The primary-constructor parameters are copied into fields, and members use these fields;
    /// mainPage is the one NavigateToAsync awaits for sidebar and render timing.
    /// </summary>
    private IMainPage mainPage = page;
    private IProfileService profileService = profileService;
    private IAuthenticationService authenticationService = authenticationService;
    private ModuleService moduleService = moduleService;
    private IUserActivityService userActivity = userActivity;
    private IDeviceSettingsService deviceSettings = deviceSettings;
    /// <summary>
    /// Set by OnLocked and cleared by ResumeAfterUnlockAsync; WaitForWarmUpPauseAsync keeps polling
    /// while it is true.
    /// </summary>
    private bool _isLocked;

    private DraneTro.Mobile.Services.Navigation.ShellLock? shellLock;
    /// <summary>
    /// Each of these pairs resolves its service through DependencyResolver.GetService with the
    /// nullable backing field passed by reference, instead of taking it through the constructor.
    /// </summary>
    private DraneTro.Mobile.Services.Navigation.ShellLock ShellLock => DependencyResolver.GetService(ref shellLock);

    private INavigationService? navigationService;
    private INavigationService NavigationService => DependencyResolver.GetService(ref navigationService);

    private DraneTro.Mobile.Services.Auth.IShellResumeState? shellResume;
    private DraneTro.Mobile.Services.Auth.IShellResumeState ShellResume => DependencyResolver.GetService(ref shellResume);

    private IShellNavigator? shellNavigator;
    private IShellNavigator ShellNavigator => DependencyResolver.GetService(ref shellNavigator);

    private DraneTro.Mobile.Services.Theme.IThemeService? themeService;
    private DraneTro.Mobile.Services.Theme.IThemeService ThemeService =>
        DependencyResolver.GetService(ref themeService);

    private DraneTro.Core.Services.Offline.IServerReachability? reachability;
    private DraneTro.Core.Services.Offline.IServerReachability Reachability =>
        DependencyResolver.GetService(ref reachability);

    /// <summary>
    /// Has no backing field, so bindings learn of changes only through OnReachabilityChanged.
    /// </summary>
    public bool IsOffline => Reachability.IsOffline;

    /// <summary>
    /// Handles Reachability.Changed and is also called once from LoadDataAsync to publish the
    /// starting state. It raises the two dependent flags as well, because computed properties are
    /// not tracked on their own.
    /// </summary>
    private void OnReachabilityChanged()
    {
        OnPropertyChanged(nameof(IsOffline));
        OnPropertyChanged(nameof(IsOfflineIconInBand));
        OnPropertyChanged(nameof(IsOfflineBannerVisible));
    }

    /// <summary>
    /// Set by UpdateSidebarMode whenever the width is below CompactHeaderMaxWidth (600).
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsOfflineIconInBand))]
    [NotifyPropertyChangedFor(nameof(IsHeaderSubtitleInBand))]
    [NotifyPropertyChangedFor(nameof(IsOfflineBannerVisible))]
    private bool _isCompactHeader;

    /// <summary>
    /// In the wide layout the offline icon sits in the header band; in the compact layout the
    /// banner shows it instead. For example, offline at width 500 gives IsCompactHeader true, so
    /// this is false and IsOfflineBannerVisible is true.
    /// </summary>
    public bool IsOfflineIconInBand => IsOffline && !IsCompactHeader;

    // Mirrors IsOfflineIconInBand: the subtitle sits in the header band only
    // in the wide layout.
    public bool IsHeaderSubtitleInBand => HasHeaderSubtitle && !IsCompactHeader;

    // In the compact layout the banner carries the offline state and the subtitle.
    public bool IsOfflineBannerVisible => IsCompactHeader && (IsOffline || HasHeaderSubtitle);

    /// <summary>
    /// Built in the initializer from services looked up through GetService; Dispose disposes it.
    /// </summary>
    public DraneTro.Mobile.ViewModels.Main.Toasts.ToastHostViewModel Toasts { get; } = new(
        GetService<IToastService>(), GetService<IUiThread>(), GetService<ILocalizationService>());

    /// <summary>
    /// False when no user is signed in.
    /// </summary>
    public bool HasPin => profileService.CurrentUser?.HasPin ?? false;
    /// <summary>
    /// Trim drops the joining space when either name is null; with no current user the result is
    /// empty.
    /// </summary>
    public string HeaderUserName =>
        $"{profileService.CurrentUser?.FirstName} {profileService.CurrentUser?.LastName}".Trim();

    /// <summary>
    /// Width below which the header switches to its compact layout.
    /// </summary>
    private const double CompactHeaderMaxWidth = 600;

    /// <summary>
    /// A second authentication service resolved on access, separate from the injected
    /// authenticationService and used only for the saved organization details in the header.
    /// </summary>
    private IAuthenticationService? auth;
    private IAuthenticationService Auth =>
        DependencyResolver.GetService(ref auth);

    private DraneTro.Lib.Services.IConfigService? config;
    private DraneTro.Lib.Services.IConfigService Config =>
        DependencyResolver.GetService(ref config);

    // The saved organization logo path, resolved against the API base URL.
    public string HeaderLogoUrl =>
        Config.ApiUrl(Auth.SavedOrganizationLogoUrl);

    /// <summary>
    /// False when Config.ApiUrl yields null or an empty string.
    /// </summary>
    public bool HasHeaderLogo => !string.IsNullOrEmpty(HeaderLogoUrl);
    /// <summary>
    /// Takes the first letter of the saved organization name, otherwise of the profile's
    /// organization slug, otherwise "?". Each branch is non-empty, so [..1] cannot fail; for
    /// example, a slug of "acme" with no saved name gives "A".
    /// </summary>
    public string HeaderOrgInitial =>
        (Auth.SavedOrganizationName is { Length: > 0 } ? Auth.SavedOrganizationName : profileService.OrganizationSlug is { Length: > 0 } ? profileService.OrganizationSlug : "?")[..1].ToUpperInvariant();

    public bool HasHeaderTitle => !string.IsNullOrEmpty(HeaderTitle);

    /// <summary>
    /// Copied from the followed section by FollowHeader and kept current by
    /// OnSectionPropertyChanged.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasHeaderTitle))]
    private string? _headerTitle;

    // The current section's header subtitle.
    public bool HasHeaderSubtitle => !string.IsNullOrEmpty(HeaderSubtitle);

    /// <summary>
    /// Filled the same way as HeaderTitle; it also decides whether the subtitle shows in the band
    /// or in the compact banner.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasHeaderSubtitle))]
    [NotifyPropertyChangedFor(nameof(IsHeaderSubtitleInBand))]
    [NotifyPropertyChangedFor(nameof(IsOfflineBannerVisible))]
    private string? _headerSubtitle;

    // Whether a modal sheet or confirmation is open over the current section.
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsPinnedSidebarBlocked))]
    [NotifyPropertyChangedFor(nameof(IsDropdownGuardVisible))]
    [NotifyPropertyChangedFor(nameof(IsSidebarDropdownGuardVisible))]
    private bool _isSectionModalOpen;

    // A picker dropdown is open over the section.
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsDropdownGuardVisible))]
    [NotifyPropertyChangedFor(nameof(IsSidebarDropdownGuardVisible))]
    private bool _isSectionDropdownOpen;

    // A control-level dropdown (sort, status filter, …) is open inside a
    // section — answered by the section through SetControlDropdownOpen.
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsDropdownGuardVisible))]
    [NotifyPropertyChangedFor(nameof(IsSidebarDropdownGuardVisible))]
    private bool _isControlDropdownOpen;

    /// <summary>
    /// Lets a section report its control-level dropdown state, which feeds both dropdown guards.
    /// </summary>
    public void SetControlDropdownOpen(bool open) => IsControlDropdownOpen = open;

    // True while a dropdown of either origin is open and no modal is up.
    public bool IsDropdownGuardVisible =>
        (IsSectionDropdownOpen || IsControlDropdownOpen) && !IsSectionModalOpen;

    // Extends the dropdown guard over the pinned sidebar.
    public bool IsSidebarDropdownGuardVisible => IsDropdownGuardVisible && IsSidebarPinned;

    /// <summary>
    /// Both theme flags read ThemeService live; OnThemeChanged raises their change notices.
    /// </summary>
    public bool IsDarkTheme => ThemeService.IsDark;
    public bool IsLightTheme => !ThemeService.IsDark;

    /// <summary>
    /// The toolkit generates a ToggleThemeCommand property for binding; the theme flags update
    /// through OnThemeChanged when the service reports the change.
    /// </summary>
    [RelayCommand]
    private void ToggleTheme() => ThemeService.Toggle();

    // Raised when open control-level dropdowns should close.
    public event System.Action? ControlDropdownsCloseRequested;

    /// <summary>
    /// Closes dropdowns of both origins: first the followed section's own dropdowns, then
    /// control-level ones through the event.
    /// </summary>
    [RelayCommand]
    private void CloseDropdowns()
    {
        // The weak reference may no longer hold the section; in that case only the event is
        // raised.
        if (_headerSource?.TryGetTarget(out var section) == true) section.CloseDropdowns();
        ControlDropdownsCloseRequested?.Invoke();
    }

    /// <summary>
    /// Subscribed to ThemeService.StateChanged in LoadDataAsync and called once there for the
    /// starting state.
    /// </summary>
    private void OnThemeChanged()
    {
        OnPropertyChanged(nameof(IsDarkTheme));
        OnPropertyChanged(nameof(IsLightTheme));
    }

    /// <summary>
    /// State of the overlay drawer; ToggleSidebar and OnIsSidebarPinnedChanged keep it false while
    /// the sidebar is pinned.
    /// </summary>
    [ObservableProperty]
    private bool _isSidebarOpen;

    /// <summary>
    /// Computed by UpdateSidebarMode from the window size.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsPinnedSidebarBlocked))]
    [NotifyPropertyChangedFor(nameof(IsSidebarRail))]
    [NotifyPropertyChangedFor(nameof(ShowNavLabels))]
    [NotifyPropertyChangedFor(nameof(IsSidebarDropdownGuardVisible))]
    private bool _isSidebarPinned;

    /// <summary>
    /// When the sidebar becomes pinned, the overlay drawer is closed and the menu jumps to the
    /// current section's group, so the pinned menu matches where the user is. Unpinning changes
    /// nothing here.
    /// </summary>
    partial void OnIsSidebarPinnedChanged(bool value)
    {
        if (!value) return;
        IsSidebarOpen = false;
        OpenMenu = MenuOf(CurrentSection);
    }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsSidebarRail))]
    [NotifyPropertyChangedFor(nameof(ShowNavLabels))]
    private bool _isSidebarCollapsed;

    // Collapsed = narrow rail on a pinned sidebar.
    public bool IsSidebarRail => IsSidebarPinned && IsSidebarCollapsed;
    /// <summary>
    /// Nav labels are hidden only on the narrow rail.
    /// </summary>
    public bool ShowNavLabels => !IsSidebarRail;

    [RelayCommand]
    private void ToggleSidebarCollapsed()
    {
        // Flips the collapse state and then stores the new value under "sidebar_collapsed".
        IsSidebarCollapsed = !IsSidebarCollapsed;
        // Global layout pref: stored in the device's general bag (not per-user).
        DependencyResolver.GetService<DraneTro.Lib.Services.IStorageService>()
            .SetBool("sidebar_collapsed", IsSidebarCollapsed);
    }

    // A pinned sidebar never sheet-overlays, but modals still trap the whole
    // window — so while a modal is up the rail is locked down, not collapsed.
    public bool IsPinnedSidebarBlocked => IsSidebarPinned && IsSectionModalOpen;

    /// <summary>
    /// A pinned sidebar needs a landscape window at least 960 wide and 480 tall, measured against
    /// _fullHeight.
    /// </summary>
    private const double PinnedMinWidth = 960;
    private const double PinnedMinHeight = 480;
    /// <summary>
    /// Width for which _fullHeight was last reset.
    /// </summary>
    private double _widthMeasuredFor;
    /// <summary>
    /// Tallest height seen at the current width, so a shorter report at the same width does not
    /// unpin the sidebar.
    /// </summary>
    private double _fullHeight;

    // Called with the window's current width/height.  The full height is
    // re-measured whenever the width changes; the sidebar pins on a wide,
    // landscape window.
    public void UpdateSidebarMode(double width, double height)
    {
        // Ignores sizes that are zero or negative.
        if (width <= 0 || height <= 0) return;

        IsCompactHeader = width < CompactHeaderMaxWidth;

        // A width change of more than 1 unit starts a new height baseline; at the same width only
        // a taller height is kept. For example, 1024×700 pins; a later 1024×400 keeps _fullHeight
        // at 700, so the sidebar stays pinned. A switch to 800×1280 resets the baseline to 1280
        // and unpins it.
        if (Math.Abs(width - _widthMeasuredFor) > 1)
        {
            _widthMeasuredFor = width;
            _fullHeight = height;
        }
        else if (height > _fullHeight)
        {
            _fullHeight = height;
        }

        // Example: 1280×800 pins (landscape, 1280 ≥ 960, 800 ≥ 480), while 900×600 does not,
        // because 900 < 960.
        IsSidebarPinned = width > _fullHeight
            && width >= PinnedMinWidth && _fullHeight >= PinnedMinHeight;
    }

    /// <summary>
    /// Set by NavigateToAsync before the section view opens, so the menu selectors and loading
    /// indicators update at once.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsWorkspaceActive))]
    [NotifyPropertyChangedFor(nameof(IsVirtualRegisterActive))]
    [NotifyPropertyChangedFor(nameof(IsOrderHistoryActive))]
    [NotifyPropertyChangedFor(nameof(IsRegisterConfigurationActive))]
    [NotifyPropertyChangedFor(nameof(IsSettingsActive))]
    [NotifyPropertyChangedFor(nameof(IsSettingsGeneralActive))]
    [NotifyPropertyChangedFor(nameof(IsSettingsPrintersActive))]
    [NotifyPropertyChangedFor(nameof(IsSettingsUnsentOrdersActive))]
    [NotifyPropertyChangedFor(nameof(IsSettingsGroupActive))]
    [NotifyPropertyChangedFor(nameof(IsNewOrderActive))]
    [NotifyPropertyChangedFor(nameof(IsKdsActive))]
    [NotifyPropertyChangedFor(nameof(IsRegisterGroupActive))]
    [NotifyPropertyChangedFor(nameof(IsOrderSkeletonVisible))]
    [NotifyPropertyChangedFor(nameof(IsRegisterSkeletonVisible))]
    [NotifyPropertyChangedFor(nameof(IsSectionSpinnerVisible))]
    private ShellSection _currentSection;

    /// <summary>
    /// Which drawer menu is shown: Main, Register or Settings.
    /// </summary>
    [ObservableProperty]
    private DrawerMenu _openMenu;

    /// <summary>
    /// Set to true by NavigateToAsync only while a section is being prepared, and cleared in its
    /// finally block.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsOrderSkeletonVisible))]
    [NotifyPropertyChangedFor(nameof(IsRegisterSkeletonVisible))]
    [NotifyPropertyChangedFor(nameof(IsSectionSpinnerVisible))]
    private bool _isSectionLoading;

    [ObservableProperty]
    private bool _isLogoutConfirmVisible;

    [ObservableProperty]
    private bool _isLeaveConfirmVisible;

    /// <summary>
    /// Section that a leave guard has blocked; ConfirmLeave takes it and StayOnSection clears it.
    /// </summary>
    private ShellSection? _pendingLeaveTarget;
    /// <summary>
    /// Becomes true after the first navigation; it lets OnAppearing start the first section only
    /// once and allows the same-section shortcut. ResumeAfterUnlockAsync clears it.
    /// </summary>
    private bool _sectionOpened;

    // Selectors for the menu's active styling.
    public bool IsWorkspaceActive => CurrentSection == ShellSection.Workspace;
    public bool IsVirtualRegisterActive => CurrentSection == ShellSection.VirtualRegister;
    public bool IsOrderHistoryActive => CurrentSection == ShellSection.OrderHistory;
    public bool IsRegisterConfigurationActive => CurrentSection == ShellSection.RegisterConfiguration;
    public bool IsSettingsActive => CurrentSection == ShellSection.Settings;
    public bool IsSettingsGeneralActive => CurrentSection == ShellSection.SettingsGeneral;
    public bool IsSettingsPrintersActive => CurrentSection == ShellSection.SettingsPrinters;
    public bool IsSettingsUnsentOrdersActive => CurrentSection == ShellSection.SettingsUnsentOrders;
    public bool IsNewOrderActive => CurrentSection == ShellSection.NewOrder;
    public bool IsKdsActive => CurrentSection == ShellSection.Kds;

    // Group headers light up while one of their members is current.
    public bool IsRegisterGroupActive => IsInRegisterGroup(CurrentSection);

    /// <summary>
    /// Members of the Register menu group.
    /// </summary>
    private static bool IsInRegisterGroup(ShellSection section) =>
        section is ShellSection.Workspace or ShellSection.VirtualRegister
            or ShellSection.OrderHistory or ShellSection.NewOrder or ShellSection.RegisterConfiguration;

    public bool IsSettingsGroupActive => IsInSettingsGroup(CurrentSection);

    /// <summary>
    /// Members of the Settings menu group.
    /// </summary>
    private static bool IsInSettingsGroup(ShellSection section) =>
        section is ShellSection.Settings
            or ShellSection.SettingsGeneral or ShellSection.SettingsPrinters or ShellSection.SettingsUnsentOrders;

    /// <summary>
    /// Maps a section to the drawer menu that contains it; for example, OrderHistory gives
    /// Register, while Kds belongs to neither group and gives Main.
    /// </summary>
    private static DrawerMenu MenuOf(ShellSection section) =>
        IsInRegisterGroup(section) ? DrawerMenu.Register
            : IsInSettingsGroup(section) ? DrawerMenu.Settings
            : DrawerMenu.Main;

    // Order entry and the virtual register show a skeleton while loading;
    // every other section keeps the spinner.
    public bool IsOrderSkeletonVisible => IsSectionLoading && CurrentSection == ShellSection.NewOrder;
    public bool IsRegisterSkeletonVisible => IsSectionLoading && CurrentSection == ShellSection.VirtualRegister;

    /// <summary>
    /// Every other section shows the generic spinner while loading.
    /// </summary>
    public bool IsSectionSpinnerVisible =>
        IsSectionLoading && CurrentSection is not (ShellSection.VirtualRegister or ShellSection.NewOrder);

    // ---- Menu visibility, mirroring each section's own permission gate so a
    // tile only appears where it would otherwise deny / show an empty state.

    public bool CanCreateOrder => profileService.HasPermission(DraneTro.Contracts.Common.Permission.CreateOrder);
    public bool CanViewOrders => profileService.HasPermission(DraneTro.Contracts.Common.Permission.ViewOrders);

    /// <summary>
    /// Also needs the KDS module to be enabled; LoadDataAsync raises a change for this flag after
    /// the module flags are loaded.
    /// </summary>
    public bool CanSeeKds =>
        moduleService.IsKdsEnabled && profileService.HasPermission(DraneTro.Contracts.Common.Permission.ViewKitchenOrders);

    /// <summary>
    /// Both printer editing and register configuration check the same EditSettings permission.
    /// </summary>
    public bool CanEditPrinters => profileService.HasPermission(DraneTro.Contracts.Common.Permission.EditSettings);
    public bool CanConfigureRegister => profileService.HasPermission(DraneTro.Contracts.Common.Permission.EditSettings);

    /// <summary>
    /// Sections without a case here (Workspace, Settings, SettingsGeneral, SettingsUnsentOrders)
    /// can always be opened; NavigateToAsync sends a denied target to Workspace.
    /// </summary>
    public bool CanOpen(ShellSection section) => section switch
    {
        ShellSection.NewOrder => CanCreateOrder,
        ShellSection.VirtualRegister or ShellSection.OrderHistory => CanViewOrders,
        ShellSection.Kds => CanSeeKds,
        ShellSection.SettingsPrinters => CanEditPrinters,
        ShellSection.RegisterConfiguration => CanConfigureRegister,
        _ => true,
    };

    // The currently shown section's leave-section contract (IShellLeaveGuard),
    // resolved from the header source.
    private IShellLeaveGuard? ActiveLeaveGuard =>
        _headerSource?.TryGetTarget(out var section) == true
            ? section as IShellLeaveGuard : null;

    /// <summary>
    /// Cancels a pending leave. Lock and OnLocked also call it to close the confirmation.
    /// </summary>
    [RelayCommand]
    private void StayOnSection()
    {
        _pendingLeaveTarget = null;
        IsLeaveConfirmVisible = false;
    }

    /// <summary>
    /// Runs after the user agrees to leave a section that still has unsaved work.
    /// </summary>
    [RelayCommand]
    private async Task ConfirmLeave()
    {
        // Returns at once if no leave is pending, so a second tap does nothing.
        if (_pendingLeaveTarget is not { } target) return;
        _pendingLeaveTarget = null;
        IsLeaveConfirmVisible = false;
        // The guard is the followed section, which is still the one being left because navigation
        // has not happened yet.
        var guard = ActiveLeaveGuard;
        if (guard != null)
        {
            // A failed discard is tracked and navigation goes on regardless.
            try { await guard.DiscardUnsavedWorkAsync(); }
            catch (Exception ex) { ex.TrackError(); }
        }
        // confirmedLeave skips the guard check, which would otherwise raise the confirmation
        // again.
        await NavigateToAsync(target, confirmedLeave: true);
    }

    /// <summary>
    /// Handles the inactivity timer on the main thread: Lock locks the shell, Logout signs out and
    /// returns through the coordinator, and any other action does nothing.
    /// </summary>
    private void OnInactivityElapsed(InactivityAction action)
    {
        TasksExtensions.BeginSafeInvokeOnMainThread(async () =>
        {
            switch (action)
            {
                case InactivityAction.Lock:
                    await Lock();
                    break;
                case InactivityAction.Logout:
                    await authenticationService.LogoutAsync();
                    await Coordinator.Instance.SignedOutAsync();
                    break;
            }
        });
    }

    // The section whose header (title, subtitle, modal/dropdown state) is followed.
    private WeakReference<IBaseShellViewModel>? _headerSource;

    /// <summary>
    /// Removes every handler attached in LoadDataAsync, stops the inactivity timer and detaches the
    /// shell lock. The header subscription is dropped only when disposing is true.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        userActivity.InactivityElapsed -= OnInactivityElapsed;
        userActivity.Stop();
        deviceSettings.Changed -= ApplyLockWindow;
        ShellNavigator!.SectionRequested -= OnSectionRequested;
        ShellNavigator!.RestartRequested -= OnRestartRequested;
        ThemeService!.StateChanged -= OnThemeChanged;
        Reachability!.Changed -= OnReachabilityChanged;
        ShellLock.Detach(this);
        Toasts.Dispose();
        if (disposing) DetachHeader();
        base.Dispose(disposing);
    }

}
