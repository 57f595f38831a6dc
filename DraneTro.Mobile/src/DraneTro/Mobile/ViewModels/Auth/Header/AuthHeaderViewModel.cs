using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Core;
using DraneTro.Core.Models.Common;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Offline;
using DraneTro.Core.Services.Settings;
using DraneTro.Mobile.Services.Theme;

namespace DraneTro.Mobile.ViewModels.Auth.Header;

/// <summary>
/// View model for the toggles of one login layout: a dark/light switch plus a language selector.
/// </summary>
public partial class AuthHeaderViewModel : BaseVm
{
    #region Properties

    /// <summary>A service from the app's container.</summary>
    private static T dep<T>() => DependencyResolver.GetService<T>();

    private IThemeService ThemeService => dep<IThemeService>();
    private ILocalizationService Localization => dep<ILocalizationService>();
    private IDeviceSettingsService DeviceSettings => dep<IDeviceSettingsService>();

    /// <summary>True while the app is showing its dark theme.</summary>
    public bool IsDarkTheme => ThemeService.IsDark;

    /// <summary>True while the app is showing its light theme.</summary>
    public bool IsLightTheme => !ThemeService.IsDark;

    /// <summary>The language currently applied to the app.</summary>
    public LanguageOption SelectedLanguage => LanguageOptions.FirstOrDefault(l => l.IsSelected);

    /// <summary>Languages the view lets the user pick from, with label, flag and check mark rendered.</summary>
    public IReadOnlyList<LanguageOption> LanguageOptions
    {
        // Built on first read, so the list is never null even before Start; setting it through
        // SetProperty notifies the view of the new list.
        get => _languageOptions ??= BuildLanguageOptions();
        private set => SetProperty(ref _languageOptions, value);
    }

    private IReadOnlyList<LanguageOption>? _languageOptions;

    /// <summary>Whether the language selector is currently listing its options.</summary>
    [ObservableProperty]
    public partial bool IsLanguageListOpen { get; set; }

    private bool _started;

    #endregion

    /// <summary>Flips between the dark and light themes.</summary>
    [RelayCommand]
    private void ToggleTheme() => ThemeService.Toggle();

    /// <summary>Opens or closes the language selector.</summary>
    [RelayCommand]
    private void ToggleLanguageList() => IsLanguageListOpen = !IsLanguageListOpen;

    /// <summary>Closes the language selector without changing the language.</summary>
    [RelayCommand]
    private void CloseLanguageList() => IsLanguageListOpen = false;

    private IReadOnlyList<LanguageOption> BuildLanguageOptions()
    {
        // Read once so every option compares against the same current code.
        var current = Localization.CurrentLanguage;
        return Localization.AvailableLanguages.Select(l => new LanguageOption(
            Info: l,
            IsSelected: l.Code == current,
            Select: new RelayCommand(() => SelectLanguage(l)))).ToList();
    }

    private void SelectLanguage(LanguageInfo? language)
    {
        // The list closes even when the pick is ignored, so choosing the current language still
        // dismisses the selector.
        IsLanguageListOpen = false;
        if (language is null || language.Code == Localization.CurrentLanguage)
            return;

        // Stored before it is applied, so the choice is kept across launches.
        DeviceSettings.Language = language.Code;
        Localization.SetLanguage(language.Code);
        // Options are rebuilt, not edited, because each record carries a fixed IsSelected.
        RefreshLanguages();
    }

    /// <summary>
    /// Rebuilds the language options and the selected language shown by the view.
    /// </summary>
    private void RefreshLanguages()
    {
        LanguageOptions = BuildLanguageOptions();
        OnPropertyChanged(nameof(SelectedLanguage));
    }

    /// <summary>
    /// Starts following the theme and language services and reads the current one.
    /// </summary>
    public void Start()
    {
        // Repeated calls must not subscribe twice, which would raise every notification twice.
        if (_started)
            return;
        _started = true;

        ThemeService.StateChanged += OnThemeChanged;
        // Raised once by hand so the view catches up on a theme change made while it was stopped.
        OnThemeChanged();

        Reachability.Changed += OnReachabilityChanged;
        OnReachabilityChanged();

        // Rebuilt on each start, so a language changed elsewhere while stopped shows here.
        RefreshLanguages();
    }

    /// <summary>
    /// Stops following the services. Called when the view disappears, after which
    /// <see cref="Start"/> may be called again.
    /// </summary>
    public void Stop()
    {
        if (!_started)
            return;
        _started = false;
        // Closed on stop so the selector does not reappear open when the view returns.
        IsLanguageListOpen = false;

        ThemeService.StateChanged -= OnThemeChanged;
        Reachability.Changed -= OnReachabilityChanged;
    }

    #region Offline mode

    private IServerReachability Reachability => dep<IServerReachability>();

    /// <summary>True while this device cannot reach the server.</summary>
    public bool IsOffline => _started && Reachability.IsOffline;

    private void OnReachabilityChanged() => OnPropertyChanged(nameof(IsOffline));

    #endregion

    private void OnThemeChanged()
    {
        OnPropertyChanged(nameof(IsDarkTheme));
        OnPropertyChanged(nameof(IsLightTheme));
    }
}
