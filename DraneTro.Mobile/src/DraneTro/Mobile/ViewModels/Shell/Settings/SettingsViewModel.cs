/*
 * Backs a settings screen whose page comes from the intent: profile dialogs, security and display
 * preferences, local and fiscal printing, the venue print agent, and unsent outbox orders. Many
 * values are read from device settings or stores on each get and written back on each set, and
 * change notifications for dependent properties are raised by hand. OnCreated subscribes to module
 * and theme changes, which Dispose removes. LoadDataAsync refreshes every section each time the
 * screen is shown. Printer list edits load the stored settings, change them, save, then rebuild
 * the rows, and loading guards keep values copied in by code from firing the save or enrollment
 * handlers.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Printer;
using DraneTro.Core;
using DraneTro.Core.Services.Auth;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Offline;
using DraneTro.Core.Services.Printing;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.Services.Settings;
using DraneTro.Core.ViewModels;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Services;
using DraneTro.Mobile.Infrastructure.Services.Printing;
using DraneTro.Mobile.Services.Biometrics;
using DraneTro.Mobile.Services.Localization;
using DraneTro.Mobile.Services.Theme;
using DraneTro.Mobile.ViewModels.Base;
using DraneTro.Mobile.ViewModels.Main;
using DraneTro.PrintAgent.Models;

using DraneTro.Mobile.Views.Shell.Settings;

namespace DraneTro.Mobile.ViewModels.Shell.Settings;


/// <summary>The view is the settings shell view; the profile model is the app's registered one.</summary>
public partial class SettingsViewModel(ISettingsView view, ProfileViewModel profile)
    : BaseShellViewModel<SettingsIntent>(view), ISettingsViewModel, IKeptShellViewModel {
    /// <summary>
    /// Resolved from the container on every access rather than cached, unlike the field-backed
    /// services further down.
    /// </summary>
    private IProfileService ProfileService => DependencyResolver.GetService<IProfileService>();
    private IAuthenticationService Auth => DependencyResolver.GetService<IAuthenticationService>();
    private IDeviceSettingsService DeviceSettings => DependencyResolver.GetService<IDeviceSettingsService>();
    private ISessionVault SessionVault => DependencyResolver.GetService<ISessionVault>();
    private ModuleService Modules => DependencyResolver.GetService<ModuleService>();
    private ILocalizationService Localization => DependencyResolver.GetService<ILocalizationService>();

    /// <summary>
    /// True between LoadDataAsync and OnHidden; ChangeLanguageAsync reads it to decide whether to
    /// restart the shell.
    /// </summary>
    private bool _isShown;
    /// <summary>
    /// User id the screen was last loaded for; null until the first load.
    /// </summary>
    private Guid? _shownFor;

    /// <summary>
    /// Removes the handlers added in OnCreated so the module and theme services no longer call into
    /// this instance.
    /// </summary>
    protected override void Dispose(bool disposing) {
        Modules.StateChanged -= OnModuleSettingsChanged;
        ThemeService.StateChanged -= OnThemeChanged;
        base.Dispose(disposing);
    }

    public Task PrewarmAsync() => Task.CompletedTask;

    public void OnHidden() => _isShown = false;

    public void StartOver() { }

    /// <summary>
    /// Reports that the screen cannot stay hidden while any dialog counted by IsModalOpen is open.
    /// </summary>
    public bool CanStayHidden => !IsModalOpen;

    /// <summary>
    /// Without an intent the page falls back to Profile.
    /// </summary>
    public SettingsPage Page => Intent?.Page ?? SettingsPage.Profile;

    public bool IsProfilePage => Page == SettingsPage.Profile;

    public bool IsGeneralPage => Page == SettingsPage.General;

    /// <summary>
    /// The printers page needs the EditSettings permission as well; without it no page flag is true
    /// for that page.
    /// </summary>
    public bool IsPrintersPage => Page == SettingsPage.Printers && CanEditPrinters;

    public bool IsUnsentOrdersPage => Page == SettingsPage.UnsentOrders;

    public bool CanEditPrinters => ProfileService.HasPermission(Permission.EditSettings);

    /// <summary>
    /// Called whenever the page may have changed, so every page flag and the outbox flags that
    /// depend on IsUnsentOrdersPage are re-read together.
    /// </summary>
    private void OnPageChanged() {
        OnPropertyChanged(nameof(Page));
        OnPropertyChanged(nameof(IsProfilePage));
        OnPropertyChanged(nameof(IsGeneralPage));
        OnPropertyChanged(nameof(IsPrintersPage));
        OnPropertyChanged(nameof(IsUnsentOrdersPage));
        OnPropertyChanged(nameof(IsOutboxVisible));
        OnPropertyChanged(nameof(IsOutboxEmpty));
    }

    /// <summary>
    /// Cached on first access through the field keyword; the ! uses below assume the container
    /// returns a service.
    /// </summary>
    private IBiometricService? BiometricService => field ??= DependencyResolver.GetService<IBiometricService>();
    private IThemeService? ThemeService => field ??= DependencyResolver.GetService<IThemeService>();
    private IDeviceIdProvider? DeviceIdProvider => field ??= DependencyResolver.GetService<IDeviceIdProvider>();
    private IConfigService? ConfigService => field ??= DependencyResolver.GetService<IConfigService>();

    /// <summary>
    /// With no current user this yields an empty string after Trim, and a missing last name leaves
    /// no trailing space.
    /// </summary>
    public string UserName => $"{ProfileService.CurrentUser?.FirstName} {ProfileService.CurrentUser?.LastName}".Trim();

    public string StaffId => ProfileService.CurrentUser?.StaffId ?? string.Empty;

    public string OrganizationSlug => ProfileService.OrganizationSlug;

    public bool HasPin => ProfileService.CurrentUser?.HasPin ?? false;

    public bool HasNoPin => !HasPin;

    /// <summary>
    /// The switch shows only when biometrics are available and a PIN exists; without a PIN neither
    /// the row nor the note shows.
    /// </summary>
    public bool IsBiometricRowVisible => BiometricAvailability == BiometricAvailability.Available && HasPin;

    public bool IsBiometricUnavailableNoteVisible => HasPin
        && BiometricAvailability is BiometricAvailability.NoHardware or BiometricAvailability.NotEnrolled;

    public string BiometricUnavailableNote => BiometricAvailability switch {
        BiometricAvailability.NoHardware => Localization["mobile.settings.biometric.noHardware"],
        BiometricAvailability.NotEnrolled => Localization["mobile.settings.biometric.notEnrolled"],
        _ => string.Empty
    };

    /// <summary>
    /// Set in OnCreated; the attributes re-raise the three properties that read it.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsBiometricRowVisible))]
    [NotifyPropertyChangedFor(nameof(IsBiometricUnavailableNoteVisible))]
    [NotifyPropertyChangedFor(nameof(BiometricUnavailableNote))]
    public partial BiometricAvailability BiometricAvailability { get; set; }

    [ObservableProperty]
    public partial string BiometricError { get; set; }

    /// <summary>
    /// The getter reads the stored per-staff setting each time. The setter never writes directly
    /// but hands the request to SetBiometricCommand, so the stored value changes only after that
    /// command's checks.
    /// </summary>
    public bool IsBiometricEnabled {
        get => DeviceSettings.IsBiometricUnlockEnabledFor(StaffId);
        set {
            if (value == IsBiometricEnabled) return;
            SetBiometricCommand.Execute(value);
        }
    }

    /// <summary>
    /// Turning off clears the staff id without a prompt. Turning on stores this staff id only after
    /// the biometric prompt succeeds, and a failed prompt sets BiometricError. The final
    /// notification makes a switch the user flipped fall back to the stored value.
    /// </summary>
    [RelayCommand]
    private async Task SetBiometric(bool enable) {
        BiometricError = string.Empty;
        if (!enable) {
            DeviceSettings.BiometricUnlockStaffId = null;
            OnPropertyChanged(nameof(IsBiometricEnabled));
            return;
        }

        var confirmed = await BiometricService!.AuthenticateAsync(
            Localization["mobile.settings.biometric.enrollTitle"],
            Localization["mobile.settings.biometric.enrollReason"],
            Localization["nav.no"]);
        if (confirmed) DeviceSettings.BiometricUnlockStaffId = StaffId;
        else BiometricError = Localization["mobile.settings.biometric.failed"];

        OnPropertyChanged(nameof(IsBiometricEnabled));
    }

    public bool IsLockOnBackgroundEnabled {
        get => DeviceSettings.LockOnBackground;
        set {
            if (value == DeviceSettings.LockOnBackground) return;
            DeviceSettings.LockOnBackground = value;
            OnPropertyChanged(nameof(IsLockOnBackgroundEnabled));
        }
    }

    /// <summary>
    /// Built once on first access, so the labels use the language active at that moment.
    /// </summary>
    public IReadOnlyList<AutoLockModeOption> AutoLockModeOptions => field ??= [
        new(DeviceAutoLockMode.Organization, Localization["mobile.settings.lock.usePolicy"]),
        new(DeviceAutoLockMode.Custom, Localization["mobile.settings.lock.custom"]),
        new(DeviceAutoLockMode.Never, Localization["mobile.settings.lock.never"]),
    ];

    public AutoLockModeOption SelectedAutoLockMode {
        // A stored mode that matches no option shows as the first option.
        get => AutoLockModeOptions.FirstOrDefault(o => o.Mode == DeviceSettings.AutoLockMode) ?? AutoLockModeOptions[0];
        set {
            if (value == null || value.Mode == DeviceSettings.AutoLockMode) return;
            DeviceSettings.AutoLockMode = value.Mode;
            OnPropertyChanged(nameof(SelectedAutoLockMode));
            OnPropertyChanged(nameof(IsCustomAutoLock));
            OnPropertyChanged(nameof(LockSummary));
        }
    }

    public bool IsCustomAutoLock => DeviceSettings.AutoLockMode == DeviceAutoLockMode.Custom;

    /// <summary>
    /// Writes go straight to device settings, and LockSummary is re-raised because it reads the
    /// timeout.
    /// </summary>
    public int AutoLockTimeoutSeconds {
        get => DeviceSettings.AutoLockTimeoutSeconds;
        set {
            if (value == DeviceSettings.AutoLockTimeoutSeconds) return;

            DeviceSettings.AutoLockTimeoutSeconds = value;
            OnPropertyChanged(nameof(AutoLockTimeoutSeconds));
            OnPropertyChanged(nameof(LockSummary));
        }
    }

    /// <summary>
    /// Exposed for the view's input; the setter above stores whatever value it receives.
    /// </summary>
    public int MinimumAutoLockTimeoutSeconds => 10;

    /// <summary>
    /// Resolve combines the organisation's auto-lock flag and timeout with the device mode and
    /// timeout. A disabled result gives the never text. Otherwise the summary shows the effective
    /// timeout, and in Custom mode with a positive organisation timeout it appends that policy
    /// after a " · " separator.
    /// </summary>
    public string LockSummary {
        get {
            var window = DeviceLockPolicy.Resolve(
                Modules.IsAutoLockEnabled, Modules.InactivityTimeoutSeconds,
                DeviceSettings.AutoLockMode, DeviceSettings.AutoLockTimeoutSeconds);

            if (!window.Enabled) return Localization["mobile.settings.lock.never"];

            var effective = Localization.Format("mobile.settings.lock.effective", FormatDuration(window.TimeoutSeconds, Localization));
            if (DeviceSettings.AutoLockMode == DeviceAutoLockMode.Custom
                && Modules.IsAutoLockEnabled && Modules.InactivityTimeoutSeconds > 0)
                effective += " · " + Localization.Format("mobile.settings.lock.orgPolicy",
                    FormatDuration(Modules.InactivityTimeoutSeconds, Localization));
            return effective;
        }
    }

    public IReadOnlyList<ThemeOption> ThemeOptions => field ??= [
        new(AppTheme.Unspecified, Localization["mobile.settings.theme.system"]),
        new(AppTheme.Light, Localization["mobile.settings.theme.light"]),
        new(AppTheme.Dark, Localization["mobile.settings.theme.dark"]),
    ];

    /// <summary>
    /// Falls back to the first, system option when the stored preference matches none. A change is
    /// applied through the theme service and re-read by OnThemeChanged, which also runs for changes
    /// the theme service reports.
    /// </summary>
    public ThemeOption SelectedThemeOption {
        get => ThemeOptions.FirstOrDefault(o => o.Theme == ThemeService!.Preference) ?? ThemeOptions[0];
        set {
            if (value == null || value.Theme == ThemeService!.Preference) return;
            ThemeService!.SetPreference(value.Theme);
            OnThemeChanged();
        }
    }

    private void OnThemeChanged() => OnPropertyChanged(nameof(SelectedThemeOption));

    public IReadOnlyList<LanguageInfo> Languages => Localization.AvailableLanguages;

    /// <summary>
    /// While a change is running, even a pick of the current language is queued, so choosing the
    /// original back mid-change still ends on it.
    /// </summary>
    public LanguageInfo? SelectedLanguage {
        get => Languages.FirstOrDefault(l => l.Code == Localization.CurrentLanguage);
        set {
            if (value == null) return;
            if (!_changingLanguage && value.Code == Localization.CurrentLanguage) return;
            ChangeLanguageAsync(value.Code).Forget();
        }
    }

    public bool IsLanguageLocalOnly => Modules.IsLanguageLocalOnly;

    /// <summary>
    /// How long each server save is awaited before the loop moves on.
    /// </summary>
    private static readonly TimeSpan LanguageSaveTimeout = TimeSpan.FromSeconds(3);

    private bool _changingLanguage;
    private string? _requestedLanguage;

    /// <summary>
    /// Requests are coalesced: a call made while another runs only replaces _requestedLanguage, and
    /// the running loop picks it up. Example: picking A, then B during A's save, makes the loop
    /// save B next, and B is applied. A save slower than LanguageSaveTimeout goes on unobserved.
    /// The save's bool result is not read, so the language is applied locally either way.
    /// </summary>
    private async Task ChangeLanguageAsync(string code) {
        _requestedLanguage = code;
        if (_changingLanguage) return;
        _changingLanguage = true;
        try {
            string? applied = null;
            string? picked;
            while ((picked = _requestedLanguage) != null) {
                _requestedLanguage = null;
                applied = picked;
                var save = SaveUserLanguageAsync(picked);
                if (await Task.WhenAny(save, Task.Delay(LanguageSaveTimeout)) != save) save.Forget();
            }

            // Nothing new to apply, so only refresh the picker back to the current language.
            if (applied == null || applied == Localization.CurrentLanguage) {
                OnPropertyChanged(nameof(SelectedLanguage));
                return;
            }

            // Stored on the device and in the per-user language memory before the switch.
            DeviceSettings.Language = applied;
            UserLanguageMemory.Set(DependencyResolver.GetService<DraneTro.Lib.Services.IStorageService>(), ProfileService.CurrentUser?.Id, applied);

            // The shell is restarted only when this screen is shown, not disposed and a user is
            // logged in; otherwise the language simply changes in place.
            var reshow = _isShown && !IsDisposed && ProfileService.IsLoggedIn;

            Localization.SetLanguage(applied);

            if (!reshow)
                return;

            // The restart lands back on the general settings section.
            await Coordinator.Instance.RestartShellAsync(ShellSection.SettingsGeneral);
        }
        finally {
            _changingLanguage = false;
        }
    }

    private void OnModuleSettingsChanged() => OnPropertyChanged(nameof(IsLanguageLocalOnly));

    /// <summary>
    /// A scoped SettingsService is created for this one save, and its scope is disposed when the
    /// save completes.
    /// </summary>
    private async Task<bool> SaveUserLanguageAsync(string code) {
        var (service, scope) = DependencyResolver.GetServiceWithScope<SettingsService>();
        using (scope) {
            return await Modules.SaveLanguageAsync(service, code);
        }
    }

    public string AppVersion => $"{AppInfo.Current.VersionString} ({AppInfo.Current.BuildString})";

    public string DeviceId => DeviceIdProvider!.GetDeviceId() ?? string.Empty;

    public string ServerUrl => ConfigService!.BaseUrl;

    /// <summary>
    /// True when LoadDataAsync found a stored session and wrote a summary for it.
    /// </summary>
    public bool HasOfflineSession => !string.IsNullOrEmpty(OfflineSessionSummary);

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsModalOpen))]
    public partial bool IsForgetConfirmVisible { get; set; }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasOfflineSession))]
    public partial string OfflineSessionSummary { get; set; }

    /// <summary>
    /// True while the forget-device, printer config or any profile dialog is open; each of their
    /// flags re-raises this one.
    /// </summary>
    public override bool IsModalOpen => IsForgetConfirmVisible || IsPrinterConfigVisible || IsProfileDialogOpen;

    [RelayCommand]
    private void ShowForgetConfirm() => IsForgetConfirmVisible = true;

    [RelayCommand]
    private void CancelForget() => IsForgetConfirmVisible = false;

    [RelayCommand]
    private async Task ConfirmForget() {
        // IsBusy blocks a second confirm while the first runs, and the finally resets it even if
        // forgetting throws. The biometric unlock link is cleared before the device is forgotten.
        if (IsBusy) return;
        try {
            IsBusy = true;
            DeviceSettings.BiometricUnlockStaffId = null;
            await Auth.ForgetDeviceAsync();
            IsForgetConfirmVisible = false;
            await Coordinator.Instance.SignedOutAsync();
        }
        finally {
            IsBusy = false;
        }
    }

    /// <summary>
    /// Handlers are removed before being added, so calling OnCreated again still leaves one handler
    /// each.
    /// </summary>
    public override void OnCreated() {
        base.OnCreated();
        OnPageChanged();
        BiometricAvailability = BiometricService!.GetAvailability();
        Modules.StateChanged -= OnModuleSettingsChanged;
        Modules.StateChanged += OnModuleSettingsChanged;
        ThemeService!.StateChanged -= OnThemeChanged;
        ThemeService!.StateChanged += OnThemeChanged;
    }

    /// <summary>
    /// Runs on each show. When the logged-in user differs from the last load, an empty property
    /// name tells bindings that every property changed; the first load skips this.
    /// </summary>
    public override async Task LoadDataAsync() {
        _isShown = true;
        OnPageChanged();
        var userId = ProfileService.CurrentUser?.Id;
        if (userId != _shownFor) {
            var firstShow = _shownFor == null;
            _shownFor = userId;
            if (!firstShow)
                OnPropertyChanged(string.Empty);
        }
        // Each section reloads, and the outbox load is awaited before the offline session lookup.
        LoadProfile();
        LoadPrintingSettings();
        LoadVenueAgentSettings();
        await LoadOutboxAsync();

        var stored = await SessionVault.LoadAsync();
        if (stored == null) {
            OfflineSessionSummary = string.Empty;
        }
        else {
            // The summary shows the stored time plus seven days as a local short date.
            var until = stored.StoredAt.AddDays(7).ToLocalTime();
            OfflineSessionSummary = Localization.Format("mobile.settings.offline.until", until.ToString("d"));
        }
    }

    /// <summary>
    /// Whole minutes print as minutes and anything else as seconds: 120 gives 2 minutes, 90 gives
    /// 90 seconds, 30 gives 30 seconds.
    /// </summary>
    private static string FormatDuration(int seconds, ILocalizationService localization) =>
        seconds >= 60 && seconds % 60 == 0
            ? localization.Format("mobile.settings.minutes", seconds / 60)
            : localization.Format("mobile.settings.seconds", seconds);

    private IOrderOutbox Outbox => DependencyResolver.GetService<IOrderOutbox>();

    /// <summary>
    /// Resolves the same authentication service as Auth, used here only by the outbox drain.
    /// </summary>
    private IAuthenticationService OutboxAuth => DependencyResolver.GetService<IAuthenticationService>();

    public ObservableCollection<OutboxOrderRow> OutboxOrders { get; } = [];

    /// <summary>
    /// Visible only on the unsent orders page with the outbox enabled and at least one unsynced
    /// order. IsOutboxEmpty covers the rest of that page, including a disabled outbox.
    /// </summary>
    public bool IsOutboxVisible => IsUnsentOrdersPage && Outbox.IsEnabled && OutboxOrders.Count > 0;

    public bool IsOutboxEmpty => IsUnsentOrdersPage && !IsOutboxVisible;

    public bool HasPendingOrders => PendingOrderCount > 0;

    [ObservableProperty]
    public partial int PendingOrderCount { get; set; }

    [ObservableProperty]
    public partial bool IsDrainingOutbox { get; set; }

    [ObservableProperty]
    public partial string? OutboxError { get; set; }

    /// <summary>
    /// With the outbox disabled, the list and count are left as they are. Otherwise synced orders
    /// are dropped and the rows rebuilt, and only Pending orders count, so rejected ones show but
    /// add nothing to PendingOrderCount.
    /// </summary>
    public async Task LoadOutboxAsync() {
        if (!Outbox.IsEnabled) return;

        var orders = (await Outbox.GetAllAsync())
            .Where(o => o.State != OutboxOrderState.Synced)
            .ToList();

        OutboxOrders.Clear();
        foreach (var order in orders) OutboxOrders.Add(new OutboxOrderRow(order));

        PendingOrderCount = orders.Count(o => o.State == OutboxOrderState.Pending);
        OnPropertyChanged(nameof(IsOutboxVisible));
        OnPropertyChanged(nameof(IsOutboxEmpty));
        OnPropertyChanged(nameof(HasPendingOrders));
    }

    [RelayCommand]
    private async Task DrainOutboxAsync() {
        // A second tap while a drain runs is ignored. A server session is ensured first; without
        // one the error is shown and nothing is sent.
        if (IsDrainingOutbox) return;
        IsDrainingOutbox = true;
        try {
            var reconnected = await OutboxAuth.EnsureServerSessionAsync();
            if (!reconnected) {
                OutboxError = Localization["mobile.settings.outbox.noSession"];
                return;
            }

            OutboxError = null;
            // includeOthers: true asks for a drain now, of every queued order, rather than waiting for the outbox's own schedule.
            await Outbox.DrainAsync(includeOthers: true);
            await LoadOutboxAsync();
        }
        finally {
            IsDrainingOutbox = false;
        }
    }

    [RelayCommand]
    private async Task DiscardOutboxOrderAsync(OutboxOrderRow row) {
        if (row == null) return;
        // After the discard the list is reloaded from the outbox rather than edited locally.
        await Outbox.DiscardAsync(row.ClientRequestId);
        await LoadOutboxAsync();
    }

    /// <summary>
    /// Value of the extra option appended to both option lists; selecting it switches to a typed
    /// number.
    /// </summary>
    private const int CustomOptionValue = -1;
    /// <summary>
    /// Accepted paper width range in millimetres; a blank box or 0 stores no width.
    /// </summary>
    private const int MinPaperWidthMm = 40;
    private const int MaxPaperWidthMm = 120;

    /// <summary>
    /// Row whose config dialog is open; null while the dialog is closed.
    /// </summary>
    private PrinterRow _configuredPrinter;
    private IReadOnlyList<PrinterOption> _codePageOptions;
    private IReadOnlyList<PrinterOption> _textEncodingOptions;

    /// <summary>
    /// Built once, with the custom option appended last, which Find relies on.
    /// </summary>
    public IReadOnlyList<PrinterOption> CodePageOptions => _codePageOptions ??= WithCustomOption(EscPosPrinterOptions.CodePages);

    public IReadOnlyList<PrinterOption> TextEncodingOptions => _textEncodingOptions ??= WithCustomOption(EscPosPrinterOptions.TextEncodings);

    public bool IsCodePageCustom => SelectedCodePageOption?.Value == CustomOptionValue;

    public bool IsTextEncodingCustom => SelectedTextEncodingOption?.Value == CustomOptionValue;

    public bool HasPrinterConfigError => !string.IsNullOrEmpty(PrinterConfigError);

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsModalOpen))]
    public partial bool IsPrinterConfigVisible { get; set; }

    [ObservableProperty]
    public partial string PrinterConfigName { get; set; }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsCodePageCustom))]
    public partial PrinterOption SelectedCodePageOption { get; set; }

    [ObservableProperty]
    public partial string CustomCodePage { get; set; }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsTextEncodingCustom))]
    public partial PrinterOption SelectedTextEncodingOption { get; set; }

    [ObservableProperty]
    public partial string CustomTextEncoding { get; set; }

    [ObservableProperty]
    public partial string PrinterPaperWidth { get; set; }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasPrinterConfigError))]
    public partial string PrinterConfigError { get; set; }

    [RelayCommand]
    private void ConfigurePrinter(PrinterRow row) {
        // Server-supplied printers are not configurable. A stored code page or encoding is looked
        // up in its list, with null treated as 0. A value not in the list selects the custom
        // option and fills its text box; for example, an unlisted stored code page 200 shows
        // Custom with "200".
        if (row == null || !row.CanConfigure) return;

        _configuredPrinter = row;
        PrinterConfigName = row.Name;
        PrinterConfigError = null;

        var target = row.Target;
        var codePage = target.CodePage ?? 0;
        SelectedCodePageOption = Find(CodePageOptions, codePage);
        CustomCodePage = IsCodePageCustom ? codePage.ToString(System.Globalization.CultureInfo.InvariantCulture) : string.Empty;

        var textEncoding = target.TextEncoding ?? 0;
        SelectedTextEncodingOption = Find(TextEncodingOptions, textEncoding);
        CustomTextEncoding = IsTextEncodingCustom ? textEncoding.ToString(System.Globalization.CultureInfo.InvariantCulture) : string.Empty;

        // An unset width shows as an empty box.
        PrinterPaperWidth = target.PaperWidthMm?.ToString(System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty;

        IsPrinterConfigVisible = true;
    }

    [RelayCommand]
    private void CancelPrinterConfig() {
        IsPrinterConfigVisible = false;
        _configuredPrinter = null;
    }

    [RelayCommand]
    private void SavePrinterConfig() {
        // All three fields are checked before anything is written. The first invalid field sets
        // PrinterConfigError and keeps the dialog open.
        var row = _configuredPrinter;
        if (row == null) return;

        byte? codePage;
        if (IsCodePageCustom) {
            // TryParseWhole accepts digits only, so "-1" or "1.5" fail, and values above 255 fail
            // too: "17" gives code page 17, and "0" is stored as 0.
            if (!TryParseWhole(CustomCodePage, out var value) || value > byte.MaxValue) {
                PrinterConfigError = Localization.Format("mobile.settings.printing.config.codePageRange");
                return;
            }
            codePage = (byte)value;
        }
        else {
            var selected = SelectedCodePageOption;
            // A listed option with value 0 or less stores null, so no code page is set.
            codePage = selected is { Value: > 0 } ? (byte)selected.Value : null;
        }

        int? textEncoding;
        if (IsTextEncodingCustom) {
            // A custom 0 clears the encoding. A positive value must be one Encoding.GetEncoding
            // can provide, so "65001" (UTF-8) passes.
            if (!TryParseWhole(CustomTextEncoding, out var value) || (value > 0 && !IsKnownEncoding(value))) {
                PrinterConfigError = Localization.Format("mobile.settings.printing.config.encodingInvalid");
                return;
            }
            textEncoding = value > 0 ? value : null;
        }
        else {
            var selected = SelectedTextEncodingOption;
            textEncoding = selected is { Value: > 0 } ? selected.Value : null;
        }

        int? paperWidth = null;
        if (!string.IsNullOrWhiteSpace(PrinterPaperWidth)) {
            // Blank or 0 stores null, 40 and 120 pass, and 35 or 130 are rejected.
            if (!TryParseWhole(PrinterPaperWidth, out var value) || (value != 0 && (value < MinPaperWidthMm || value > MaxPaperWidthMm))) {
                PrinterConfigError = Localization.Format("mobile.settings.printing.config.paperWidthInvalid");
                return;
            }
            paperWidth = value > 0 ? value : null;
        }

        // Only the printer with this row's id is replaced, and every other entry is kept as
        // loaded; the rows are then rebuilt from what was saved.
        var settings = PrintSettings.Load();
        var updated = settings with {
            Printers = settings.PrinterList.Select(p => p.Id != row.Id
                ? p
                : p with { CodePage = codePage, TextEncoding = textEncoding, PaperWidthMm = paperWidth }).ToList()
        };
        PrintSettings.Save(updated);
        RebuildPrinterRows(updated);
        IsPrinterConfigVisible = false;
        _configuredPrinter = null;
    }

    private List<PrinterOption> WithCustomOption(IReadOnlyList<PrinterOption> listed) {
        return [.. listed, new PrinterOption(CustomOptionValue, Localization.Format("mobile.settings.printing.config.custom"))];
    }

    /// <summary>
    /// Returns the exact match, or else the last option, which is the custom one in lists built by
    /// WithCustomOption.
    /// </summary>
    private static PrinterOption Find(IReadOnlyList<PrinterOption> options, int value) =>
        options.FirstOrDefault(o => o.Value == value) ?? options[^1];

    /// <summary>
    /// Code pages that GetEncoding rejects with ArgumentException or NotSupportedException count as
    /// unknown; any other exception propagates.
    /// </summary>
    private static bool IsKnownEncoding(int codePage) {
        try { return System.Text.Encoding.GetEncoding(codePage) != null; }
        catch (Exception ex) when (ex is ArgumentException or NotSupportedException) { return false; }
    }

    /// <summary>
    /// NumberStyles.None after Trim allows digits only: no sign, separators or decimal point. Null
    /// text fails, and so do values above int.MaxValue.
    /// </summary>
    private static bool TryParseWhole(string? text, out int value) =>
        int.TryParse(text?.Trim(),
            System.Globalization.NumberStyles.None,
            System.Globalization.CultureInfo.InvariantCulture,
            out value);

    private IAutonomousPrintSettingsStore PrintSettings => DependencyResolver.GetService<IAutonomousPrintSettingsStore>();

    private IPrinterDiscoveryService PrinterDiscovery => DependencyResolver.GetService<IPrinterDiscoveryService>();

    private IPrintTargetSeeder PrintTargets => DependencyResolver.GetService<IPrintTargetSeeder>();

    private IPrinterTransportFactory PrinterTransports => DependencyResolver.GetService<IPrinterTransportFactory>();

    private IFiscalPrinterFactory FiscalPrinters => DependencyResolver.GetService<IFiscalPrinterFactory>();

    public ObservableCollection<PrinterRow> Printers { get; } = [];

    public ObservableCollection<DiscoveredPrinterRow> DiscoveredPrinters { get; } = [];

    /// <summary>
    /// Every value of the vendor enum, for the picker.
    /// </summary>
    public IReadOnlyList<FiscalPrinterVendor> FiscalVendors { get; } = Enum.GetValues<FiscalPrinterVendor>();

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsPrintingConfigurable))]
    public partial bool IsAutonomousPrintEnabled { get; set; }

    [ObservableProperty]
    public partial bool IsKitchenPrintEnabled { get; set; }

    [ObservableProperty]
    public partial bool IsPreCheckPrintEnabled { get; set; }

    [ObservableProperty]
    public partial bool IsFiscalPrintEnabled { get; set; }

    [ObservableProperty]
    public partial bool IsScanningPrinters { get; set; }

    [ObservableProperty]
    public partial string PrintingStatus { get; set; }

    [ObservableProperty]
    public partial FiscalPrinterVendor FiscalVendor { get; set; }

    [ObservableProperty]
    public partial string FiscalHost { get; set; }

    [ObservableProperty]
    public partial string FiscalPort { get; set; }

    [ObservableProperty]
    public partial string FiscalTestResult { get; set; }

    [ObservableProperty]
    public partial bool IsTestingFiscal { get; set; }

    private const int DefaultFiscalPort = 9100;

    public bool IsPrintingConfigurable => IsAutonomousPrintEnabled;

    public bool HasPrinters => Printers.Count > 0;

    public bool HasDiscoveredPrinters => DiscoveredPrinters.Count > 0;

    /// <summary>
    /// Shown when local printing is on but no printer is bookmarked.
    /// </summary>
    public bool IsNoPrinterWarningVisible => IsAutonomousPrintEnabled && Printers.Count == 0;

    /// <summary>
    /// Set while LoadPrintingSettings copies stored values into the form, so the change handlers
    /// don't save after each single assignment.
    /// </summary>
    private bool _isLoadingPrintingSettings;

    /// <summary>Loads the persisted setup into the form and rebuilds the printer list.</summary>
    public void LoadPrintingSettings() {
        // The guard stays up while the values are assigned, and the finally clears it even if an
        // assignment throws. When no fiscal printer is stored, the fiscal fields keep their
        // current values.
        var settings = PrintSettings.Load();

        _isLoadingPrintingSettings = true;
        try {
            IsAutonomousPrintEnabled = settings.Enabled;
            IsKitchenPrintEnabled = settings.EnabledDocuments.HasFlag(LocallyPrintedDocuments.KitchenOrder);
            IsPreCheckPrintEnabled = settings.EnabledDocuments.HasFlag(LocallyPrintedDocuments.PreCheck);
            IsFiscalPrintEnabled = settings.EnabledDocuments.HasFlag(LocallyPrintedDocuments.FiscalReceipt);
            if (settings.FiscalPrinter is { } fiscal) {
                FiscalVendor = fiscal.Vendor;
                FiscalHost = fiscal.Host;
                FiscalPort = fiscal.Port.ToString();
            }
        }
        finally {
            _isLoadingPrintingSettings = false;
        }

        RebuildPrinterRows(settings);
    }

    /// <summary>
    /// Called by each toggle and fiscal field change handler. It rebuilds the document flags from
    /// the three switches and writes them, the enabled flag and the fiscal target over freshly
    /// loaded settings, so printers and routes are kept.
    /// </summary>
    private void PersistPrintingToggles() {
        if (_isLoadingPrintingSettings) return;

        var documents = LocallyPrintedDocuments.None;
        if (IsKitchenPrintEnabled) documents |= LocallyPrintedDocuments.KitchenOrder;
        if (IsPreCheckPrintEnabled) documents |= LocallyPrintedDocuments.PreCheck;
        if (IsFiscalPrintEnabled) documents |= LocallyPrintedDocuments.FiscalReceipt;

        // While the fiscal form is incomplete, the saved fiscal printer is null.
        PrintSettings.Save(PrintSettings.Load() with {
            Enabled = IsAutonomousPrintEnabled,
            EnabledDocuments = documents,
            FiscalPrinter = BuildFiscalTarget()
        });

        OnPropertyChanged(nameof(IsNoPrinterWarningVisible));
        OnPropertyChanged(nameof(IsFiscalIncomplete));
    }

    /// <summary>The form's fiscal printer, or null while the host is empty or the port invalid.</summary>
    private FiscalPrinterTarget BuildFiscalTarget() {
        if (string.IsNullOrWhiteSpace(FiscalHost)) return null;
        // A blank host, or port text that doesn't parse or is zero or negative, yields null; the
        // host is stored trimmed.
        if (!int.TryParse(FiscalPort, out var port) || port <= 0) return null;
        return new FiscalPrinterTarget(FiscalVendor, FiscalHost.Trim(), port);
    }

    /// <summary>
    /// True when fiscal receipts are on but the form yields no target.
    /// </summary>
    public bool IsFiscalIncomplete => IsFiscalPrintEnabled && BuildFiscalTarget() == null;

    [RelayCommand]
    private async Task TestFiscalPrinterAsync() {
        // The form is checked before any connection is tried. A factory that returns null gives
        // the unavailable message, and a failed test shows the printer's own error text when it
        // has one.
        if (IsTestingFiscal) return;

        var target = BuildFiscalTarget();
        if (target == null) {
            FiscalTestResult = Localization.Format("mobile.settings.printing.fiscal.incomplete");
            return;
        }

        IsTestingFiscal = true;
        FiscalTestResult = null;
        try {
            var printer = FiscalPrinters.Create(target);
            if (printer == null) {
                FiscalTestResult = Localization.Format("mobile.settings.printing.test.unavailable");
                return;
            }

            var result = await printer.TestConnectionAsync(new TestPrintData {
                PrinterName = target.Vendor.ToString(),
                Vendor = target.Vendor.ToString(),
                ConnectionType = ConnectionType.TcpIp.ToString(),
                Host = target.Host,
                Port = target.Port,
                AgentDeviceName = DeviceIdProvider.GetDeviceId()
            }, CancellationToken.None);

            FiscalTestResult = result.Success
                ? Localization.Format("mobile.settings.printing.test.ok")
                : result.ErrorMessage ?? Localization.Format("mobile.settings.printing.test.failed");
        }
        finally {
            IsTestingFiscal = false;
        }
    }

    /// <summary>Explicit, on-demand refresh from the venue's station list.</summary>
    [RelayCommand]
    private async Task SyncPrintersFromServerAsync() {
        PrintingStatus = Localization.Format("mobile.settings.printing.status.syncing");

        var snapshot = await PrintTargets.RefreshAsync();
        // A null snapshot means the refresh failed, and nothing is written.
        if (snapshot == null) {
            PrintingStatus = Localization.Format("mobile.settings.printing.status.syncFailed");
            return;
        }

        // Seed merges the snapshot into the current settings; only TCP printers count toward the
        // status text.
        var updated = PrintTargets.Seed(PrintSettings.Load(), snapshot);
        PrintSettings.Save(updated);
        RebuildPrinterRows(updated);

        var network = updated.PrinterList.Count(p => p.Kind == PrinterTransportKind.Tcp);
        PrintingStatus = network > 0
            ? Localization.Format("mobile.settings.printing.status.synced", network)
            : Localization.Format("mobile.settings.printing.status.syncedNone");
    }

    [RelayCommand]
    private async Task ScanForPrintersAsync() {
        // Each scan replaces the previous list, and each hit is marked as already added when a
        // saved printer matches it by IsSamePrinter.
        if (IsScanningPrinters) return;

        IsScanningPrinters = true;
        PrintingStatus = Localization.Format("mobile.settings.printing.status.scanning");

        try {
            var discovered = await PrinterDiscovery.ScanAsync();
            var configured = PrintSettings.Load().PrinterList;

            DiscoveredPrinters.Clear();
            foreach (var printer in discovered) {
                DiscoveredPrinters.Add(new DiscoveredPrinterRow(printer) {
                    IsAlreadyAdded = configured.Any(p => IsSamePrinter(p, printer))
                });
            }

            OnPropertyChanged(nameof(HasDiscoveredPrinters));
            PrintingStatus = Localization.Format("mobile.settings.printing.status.scanned", discovered.Count);
        }
        finally {
            IsScanningPrinters = false;
        }
    }

    [RelayCommand]
    private void AddDiscoveredPrinter(DiscoveredPrinterRow row) {
        // Rows already added are ignored. The new bookmark gets a fresh 32-character hex id and
        // becomes the default only when none is set, so the first printer added becomes the
        // default.
        if (row == null || row.IsAlreadyAdded) return;

        var settings = PrintSettings.Load();
        var printer = new LocalPrinterTarget(
            Id: Guid.NewGuid().ToString("N"),
            Name: row.Printer.Name,
            Kind: row.Printer.Kind,
            Host: row.Printer.Host,
            Port: row.Printer.Port,
            Address: row.Printer.Address);

        var updated = settings with {
            Printers = settings.PrinterList.Append(printer).ToList(),
            DefaultPrinterId = settings.DefaultPrinterId ?? printer.Id
        };
        PrintSettings.Save(updated);
        RebuildPrinterRows(updated);

        // Marks the discovery row so the same hit cannot be added again from this scan.
        row.IsAlreadyAdded = true;
    }

    [RelayCommand]
    private void RemovePrinter(PrinterRow row) {
        // Removal also drops every station route that pointed at this printer. If it was the
        // default, the first remaining printer takes over, or none when the list is empty.
        if (row == null) return;

        var settings = PrintSettings.Load();
        var remaining = settings.PrinterList.Where(p => p.Id != row.Id).ToList();
        var routes = settings.StationMap.Where(kv => kv.Value != row.Id).ToDictionary(kv => kv.Key, kv => kv.Value);

        var updated = settings with {
            Printers = remaining,
            StationToPrinterId = routes,
            DefaultPrinterId = settings.DefaultPrinterId == row.Id ? remaining.FirstOrDefault()?.Id : settings.DefaultPrinterId
        };
        PrintSettings.Save(updated);
        RebuildPrinterRows(updated);
    }

    [RelayCommand]
    private void SetDefaultPrinter(PrinterRow row) {
        if (row == null) return;

        var updated = PrintSettings.Load() with { DefaultPrinterId = row.Id };
        PrintSettings.Save(updated);
        RebuildPrinterRows(updated);
    }

    [RelayCommand]
    private async Task TestPrintAsync(PrinterRow row) {
        // Each row has its own IsTesting guard, so different printers can be tested at the same
        // time. A factory that cannot build a transport yields the unavailable message.
        if (row == null || row.IsTesting) return;

        row.IsTesting = true;
        row.TestResult = null;
        try {
            var printer = PrinterTransports.Create(row.Target);
            if (printer == null) {
                row.TestResult = Localization.Format("mobile.settings.printing.test.unavailable");
                return;
            }

            var result = await printer.TestConnectionAsync(new TestPrintData {
                PrinterName = row.Name,
                ConnectionType = row.Target.Kind.ToString(),
                Host = row.Target.Host,
                Port = row.Target.Port,
                AgentDeviceName = DeviceIdProvider.GetDeviceId()
            }, CancellationToken.None);

            row.TestResult = result.Success
                ? Localization.Format("mobile.settings.printing.test.ok")
                : result.ErrorMessage ?? Localization.Format("mobile.settings.printing.test.failed");
        }
        finally {
            row.IsTesting = false;
        }
    }

    /// <summary>
    /// Rows are recreated from settings, so test results shown on the old rows are lost; IsDefault
    /// is set by matching ids.
    /// </summary>
    private void RebuildPrinterRows(AutonomousPrintSettings settings) {
        Printers.Clear();
        foreach (var printer in settings.PrinterList) {
            Printers.Add(new PrinterRow(printer) { IsDefault = printer.Id == settings.DefaultPrinterId });
        }

        OnPropertyChanged(nameof(HasPrinters));
        OnPropertyChanged(nameof(IsNoPrinterWarningVisible));
    }

    /// <summary>
    /// TCP printers match on host alone, ignoring case, so the same host on another port counts as
    /// the same printer; other kinds match on address.
    /// </summary>
    private static bool IsSamePrinter(LocalPrinterTarget configured, DiscoveredPrinter found) {
        return configured.Kind == found.Kind && found.Kind switch {
            PrinterTransportKind.Tcp => string.Equals(configured.Host, found.Host, StringComparison.OrdinalIgnoreCase),
            _ => string.Equals(configured.Address, found.Address, StringComparison.OrdinalIgnoreCase)
        };
    }

    /// <summary>
    /// Every print toggle and fiscal field change is saved at once through PersistPrintingToggles.
    /// </summary>
    partial void OnIsAutonomousPrintEnabledChanged(bool value) => PersistPrintingToggles();

    partial void OnIsKitchenPrintEnabledChanged(bool value) => PersistPrintingToggles();

    partial void OnIsPreCheckPrintEnabledChanged(bool value) => PersistPrintingToggles();

    partial void OnIsFiscalPrintEnabledChanged(bool value) => PersistPrintingToggles();

    partial void OnFiscalVendorChanged(FiscalPrinterVendor value) => PersistPrintingToggles();

    partial void OnFiscalHostChanged(string value) => PersistPrintingToggles();

    partial void OnFiscalPortChanged(string value) => PersistPrintingToggles();

    /// <summary>
    /// Shared profile model whose edit, password and PIN flows the dialogs below drive.
    /// </summary>
    public ProfileViewModel Profile { get; } = profile;

    /// <summary>
    /// Each dialog flag below re-raises this and IsModalOpen.
    /// </summary>
    public bool IsProfileDialogOpen => IsEditProfileVisible || IsChangePasswordVisible || IsChangePinVisible || IsPinSavedVisible;

    [ObservableProperty]
    public partial bool IsProfileDetailsOpen { get; set; }


    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsModalOpen))]
    [NotifyPropertyChangedFor(nameof(IsProfileDialogOpen))]
    public partial bool IsEditProfileVisible { get; set; }


    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsModalOpen))]
    [NotifyPropertyChangedFor(nameof(IsProfileDialogOpen))]
    public partial bool IsChangePasswordVisible { get; set; }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsModalOpen))]
    [NotifyPropertyChangedFor(nameof(IsProfileDialogOpen))]
    public partial bool IsChangePinVisible { get; set; }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsModalOpen))]
    [NotifyPropertyChangedFor(nameof(IsProfileDialogOpen))]
    public partial bool IsPinSavedVisible { get; set; }

    /// <summary>
    /// Profile data is reloaded only when the profile page is shown, and the details panel starts
    /// collapsed.
    /// </summary>
    private void LoadProfile() {
        if (!IsProfilePage) return;
        Profile.LoadFromState();
        IsProfileDetailsOpen = false;
    }

    [RelayCommand]
    private void ToggleProfileDetails() => IsProfileDetailsOpen = !IsProfileDetailsOpen;

    [RelayCommand]
    private void OpenEditProfile() {
        Profile.PrepareEdit();
        IsEditProfileVisible = true;
    }

    [RelayCommand]
    private void CloseEditProfile() {
        // Closing is ignored while the save is running, so the dialog stays until it finishes.
        if (!Profile.EditSaving)
            IsEditProfileVisible = false;
    }

    [RelayCommand]
    private async Task SaveProfile() {
        // The dialog stays open when the form isn't saveable or the save fails; on success the
        // displayed name is re-read.
        if (!Profile.CanSaveEdit || !await Profile.SaveProfileAsync())
            return;
        IsEditProfileVisible = false;
        OnPropertyChanged(nameof(UserName));
    }

    [RelayCommand]
    private void OpenChangePassword() {
        Profile.PreparePassword();
        IsChangePasswordVisible = true;
    }

    [RelayCommand]
    private void CloseChangePassword() {
        // Ignored while the password save is running.
        if (!Profile.PwSaving)
            IsChangePasswordVisible = false;
    }

    [RelayCommand]
    private async Task SavePassword() {
        if (Profile.CanSavePassword && await Profile.SavePasswordAsync())
            IsChangePasswordVisible = false;
    }

    [RelayCommand]
    private void OpenChangePin() {
        Profile.PreparePin();
        IsChangePinVisible = true;
    }

    [RelayCommand]
    private void CloseChangePin() {
        // Ignored while the PIN save is running.
        if (!Profile.PinSaving)
            IsChangePinVisible = false;
    }

    [RelayCommand]
    private async Task SavePin() {
        // On success the PIN flags and the biometric visibility flags that depend on them are
        // re-raised, then the PIN saved dialog opens.
        if (!Profile.CanSavePin || !await Profile.SavePinAsync())
            return;

        IsChangePinVisible = false;
        OnPropertyChanged(nameof(HasPin));
        OnPropertyChanged(nameof(HasNoPin));
        OnPropertyChanged(nameof(IsBiometricRowVisible));
        OnPropertyChanged(nameof(IsBiometricUnavailableNoteVisible));
        IsPinSavedVisible = true;
    }

    [RelayCommand]
    private void ClosePinSaved() => IsPinSavedVisible = false;

    [RelayCommand]
    private async Task TryLock() {
        // The PIN saved dialog is closed before locking.
        IsPinSavedVisible = false;
        await Coordinator.Instance.LockAsync();
    }

    private IPrintAgentRoleSettingsStore AgentRole => field ??= DependencyResolver.GetService<IPrintAgentRoleSettingsStore>();

    private IPrintAgentServiceHost AgentHost => field ??= DependencyResolver.GetService<IPrintAgentServiceHost>();

    private IPrintAgentPermissions AgentPermissions => field ??= DependencyResolver.GetService<IPrintAgentPermissions>();

    /// <summary>
    /// Whether the agent host can run on this device.
    /// </summary>
    public bool IsVenueAgentSupported => AgentHost.IsSupported;

    [ObservableProperty]
    public partial bool IsVenueAgentEnabled { get; set; }

    [ObservableProperty]
    public partial bool IsEnrollingVenueAgent { get; set; }

    [ObservableProperty]
    public partial string? VenueAgentError { get; set; }

    /// <summary>
    /// Keeps assignments made by code to IsVenueAgentEnabled from running ApplyVenueAgentAsync.
    /// </summary>
    private bool _isLoadingVenueAgent;

    /// <summary>Loads the toggle state without triggering the enroll-and-activate logic.</summary>
    public void LoadVenueAgentSettings() {
        _isLoadingVenueAgent = true;
        try {
            // The switch reflects the stored serving state; with the guard up, loading never
            // enrolls, starts or stops the agent.
            IsVenueAgentEnabled = AgentRole.Load().IsServingQueue;
            VenueAgentError = null;
        }
        finally {
            _isLoadingVenueAgent = false;
        }

        OnPropertyChanged(nameof(IsVenueAgentSupported));
    }

    partial void OnIsVenueAgentEnabledChanged(bool value) {
        // A change made by the user runs ApplyVenueAgentAsync on the thread pool without being
        // awaited.
        if (_isLoadingVenueAgent) return;
        Task.Run(() => ApplyVenueAgentAsync(value)).Forget();
    }

    /// <summary>
    /// First activation self-enrolls the agent as this device; later activations
    /// reuse the stored link.
    /// </summary>
    private async Task ApplyVenueAgentAsync(bool enabled) {
        // Turning off saves Enabled false, stops the host and clears any error.
        if (!enabled) {
            AgentRole.Save(AgentRole.Load() with { Enabled = false });
            AgentHost.Stop();
            VenueAgentError = null;
            return;
        }

        var permission = await AgentPermissions.RequestAsync();
        // Denied permission resets the switch; any other result goes on, and one other than
        // Granted still starts the agent but shows the notification notice.
        if (permission == PrintAgentPermissionResult.Denied) {
            RevertVenueAgentSwitch();
            VenueAgentError = Localization["mobile.settings.venueAgent.permissionDenied"];
            return;
        }

        var settings = AgentRole.Load();
        // A device without a stored link self-enrolls first; if that fails, the switch is already
        // reset and the agent is not started.
        if (!settings.IsEnrolled) {
            IsEnrollingVenueAgent = true;
            try {
                if (!await EnrollVenueAgentAsync()) return;
                // Reloaded so the key and device id written by enrollment are kept when Enabled is
                // saved below.
                settings = AgentRole.Load();
            }
            finally {
                IsEnrollingVenueAgent = false;
            }
        }

        AgentRole.Save(settings with { Enabled = true });
        AgentHost.Start();
        VenueAgentError = permission == PrintAgentPermissionResult.Granted
            ? null
            : Localization["mobile.settings.venueAgent.noNotification"];
    }

    /// <summary>
    /// Raises the guard so that setting the switch back to false doesn't run the disable path.
    /// </summary>
    private void RevertVenueAgentSwitch() {
        _isLoadingVenueAgent = true;
        IsVenueAgentEnabled = false;
        _isLoadingVenueAgent = false;
    }

    private async Task<bool> EnrollVenueAgentAsync() {
        // Uses a scoped PrinterService for the call. On failure or missing data the switch is
        // reset and the server's message shown; on success the agent key, the returned device id
        // and the name are stored.
        var (service, scope) = DependencyResolver.GetServiceWithScope<PrinterService>();
        using (scope) {
            var result = await service.SelfEnrollAgentAsync(new SelfEnrollAgentRequest(VenueAgentDeviceName));
            if (!result.IsSuccess || result.Data == null) {
                RevertVenueAgentSwitch();
                VenueAgentError = result.ErrorMessage;
                return false;
            }

            AgentRole.Save(AgentRole.Load() with {
                AgentKey = result.Data.AgentKey,
                DeviceId = result.Data.DeviceId,
                DeviceName = VenueAgentDeviceName
            });
            return true;
        }
    }

    /// <summary>
    /// The device's own name, or its manufacturer and model when the name is blank.
    /// </summary>
    private static string VenueAgentDeviceName =>
        !string.IsNullOrWhiteSpace(DeviceInfo.Current.Name)
            ? DeviceInfo.Current.Name
            : $"{DeviceInfo.Current.Manufacturer} {DeviceInfo.Current.Model}".Trim();
}
