using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using DraneTro.Lib.Services;

namespace DraneTro.Mobile.Services.Theme;

/// <summary>
/// Theme switcher backed by MAUI's <c>UserAppTheme</c>. The preference is persisted
/// across launches; clearing it falls back to the operating system setting.
/// </summary>
public class ThemeService : IThemeService
{
    private const string PreferenceKey = "app_theme";
    private readonly IStorageService _storageService;

    public ThemeService(IStorageService storageService)
    {
        _storageService = storageService;
    }

    /// <inheritdoc />
    public event System.Action? StateChanged;

    /// <inheritdoc />
    public event System.Action? Changing;

    /// <inheritdoc />
    public bool IsDark => Application.Current?.RequestedTheme != AppTheme.Light;

    /// <inheritdoc />
    public AppTheme Preference =>
        System.Enum.TryParse(_storageService.GetString(PreferenceKey, string.Empty), out AppTheme theme)
            ? theme
            : AppTheme.Unspecified;

    /// <inheritdoc />
    public void Initialize()
    {
        if (Application.Current is { } app)
        {
            app.RequestedThemeChanged -= OnRequestedThemeChanged;
            app.RequestedThemeChanged += OnRequestedThemeChanged;
        }

        // No stored preference: leave UserAppTheme unspecified so the OS setting applies.
        if (Preference == AppTheme.Unspecified)
            return;

        // The stored value goes to UserAppTheme unchanged.
        Apply(Preference);
    }

    /// <inheritdoc />
    public void Toggle() => SetPreference(IsDark ? AppTheme.Light : AppTheme.Dark);

    /// <inheritdoc />
    public void SetPreference(AppTheme theme)
    {
        // Unspecified clears the stored key, so the next launch follows the OS again.
        _storageService.SetString(PreferenceKey, theme == AppTheme.Unspecified ? null : theme.ToString());
        // Changing fires before the theme is applied and StateChanged after, so listeners see the
        // old theme first and the new one second.
        Changing?.Invoke();
        Apply(theme);
        StateChanged?.Invoke();
    }

    private void OnRequestedThemeChanged(object? sender, AppThemeChangedEventArgs e)
    {
        // Only a preference that follows the OS changes with the system theme.
        if (Preference == AppTheme.Unspecified)
            StateChanged?.Invoke();
    }

    private static void Apply(AppTheme theme)
    {
        // UserAppTheme re-merges the theme resources, so every DynamicResource rebinds at once.
        Application.Current?.UserAppTheme = theme;
    }
}
