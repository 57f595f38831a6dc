using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DraneTro.Mobile.Resources.Styles;

/// <summary>
/// Reads the app colors from the shared resource dictionaries for the theme the app is
/// showing right now. The login dropdown trigger is built, and re-built when its language
/// changes, outside any one XAML layout, so it cannot use DynamicResource; reading the
/// same token it would name still keeps these brushes in step with every other surface.
/// </summary>
public static class ThemeColors
{
    /// <summary>Active accent of the language dropdown trigger.</summary>
    public static Color LpAccent => Get("LpAccent");

    /// <summary>Hairline border of the language dropdown trigger.</summary>
    public static Color LpBorder => Get("LpBorder");

    /// <summary>Offline badge.</summary>
    public static Color LpDanger => Get("LpDanger");

    /// <summary>Online badge.</summary>
    public static Color LpSuccess => Get("LpSuccess");

    /// <summary>
    /// The merged value of the token for the theme the app is showing now. Transparent
    /// when it is not defined, so a missing token never reads as an accidental color.
    /// </summary>
    public static Color Get(string token)
    {
        var resources = Application.Current?.Resources;
        if (resources is null)
            return Colors.Transparent;

        // Any theme but Light reads the Dark tokens, matching ThemeService.IsDark. A token
        // "LpAccent" is looked up as "LpAccentLight" or "LpAccentDark".
        var suffix = Application.Current!.RequestedTheme == AppTheme.Light ? "Light" : "Dark";
        // A key holding something other than a Color also gives Transparent.
        return resources.TryGetValue(token + suffix, out var value) && value is Color color
            ? color
            : Colors.Transparent;
    }
}
