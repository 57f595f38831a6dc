/*
 * Builds a Shell style whose colors follow the app's light or dark theme, taking each color from
 * this dictionary by key. CreateShellStyle adds the setters, and ThemeValue pairs one light entry
 * and one dark entry into a single binding, so every key it uses must already be in the dictionary
 * when the style is built.
 */
using Microsoft.Maui.Controls;

public partial class Styles : ResourceDictionary
{
    private Style CreateShellStyle()
    {
        // ApplyToDerivedTypes lets the style also reach classes derived from Shell.
        var style = new Style(typeof(Shell))
        {
            ApplyToDerivedTypes = true
        };

        style.Setters.Add(new Setter { Property = Shell.BackgroundColorProperty, Value = ThemeValue("White", "OffBlack") });
        style.Setters.Add(new Setter { Property = Shell.ForegroundColorProperty, Value = ThemeValue("Black", "SecondaryDarkText") });
        style.Setters.Add(new Setter { Property = Shell.TitleColorProperty, Value = ThemeValue("Black", "SecondaryDarkText") });
        style.Setters.Add(new Setter { Property = Shell.DisabledColorProperty, Value = ThemeValue("Gray200", "Gray950") });
        // Both themes use Gray200 here, so unselected items look the same in light and dark.
        style.Setters.Add(new Setter { Property = Shell.UnselectedColorProperty, Value = ThemeValue("Gray200", "Gray200") });
        // This is a plain value, not a theme binding, so the nav bar has no shadow in either
        // theme.
        style.Setters.Add(new Setter { Property = Shell.NavBarHasShadowProperty, Value = false });
        style.Setters.Add(new Setter { Property = Shell.TabBarBackgroundColorProperty, Value = ThemeValue("White", "Black") });
        style.Setters.Add(new Setter { Property = Shell.TabBarForegroundColorProperty, Value = ThemeValue("Magenta", "White") });
        style.Setters.Add(new Setter { Property = Shell.TabBarTitleColorProperty, Value = ThemeValue("Magenta", "White") });
        style.Setters.Add(new Setter { Property = Shell.TabBarUnselectedColorProperty, Value = ThemeValue("Gray900", "Gray200") });

        return style;
    }

    /// <summary>
    /// Both keys are looked up when this is called, and a key missing from this dictionary makes
    /// the indexer throw.
    /// </summary>
    private AppThemeBinding ThemeValue(string lightKey, string darkKey)
    {
        return new AppThemeBinding
        {
            Light = this[lightKey],
            Dark = this[darkKey]
        };
    }
}
