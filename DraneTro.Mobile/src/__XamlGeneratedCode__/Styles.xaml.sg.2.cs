/*
 * Builds a Style for SearchBar controls with theme-aware colors, a fixed font, a minimum size, and
 * a visual state group that greys out the text when the control is disabled. The single method
 * resolves color keys through a local lookup, wraps theme-dependent colors in AppThemeBinding
 * objects, and adds everything as setters on one Style that it returns.
 */
#pragma warning disable
namespace __XamlGeneratedCode__
{
	public partial class __Type3C204BD6F953FE0A : global::Microsoft.Maui.Controls.ResourceDictionary
	{
		private sealed partial class ai
		{
			internal global::Microsoft.Maui.Controls.Style dcp()
			{
				// Checks dbx first and falls back to the application's resource dictionary only
				// when dbx lacks the key, so an entry in dbx overrides an app-wide entry with the
				// same key.
				object Resource(string key) => dbx.TryGetValue(key, out var value) ? value : global::Microsoft.Maui.Controls.Application.Current.Resources[key];

				global::Microsoft.Maui.Controls.Style style = new global::Microsoft.Maui.Controls.Style(typeof(global::Microsoft.Maui.Controls.SearchBar));

				// The binding holds both colors and yields Light or Dark according to the current
				// app theme; the resource lookups themselves run once, when this method builds the
				// style.
				global::Microsoft.Maui.Controls.AppThemeBinding textColor = new global::Microsoft.Maui.Controls.AppThemeBinding() { Light = Resource("Gray900"), Dark = Resource("White") };
				style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.SearchBar.TextColorProperty, Value = textColor });
				style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.SearchBar.PlaceholderColorProperty, Value = Resource("Gray500") });
				style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.SearchBar.CancelButtonColorProperty, Value = Resource("Gray500") });
				style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = global::Microsoft.Maui.Graphics.Colors.Transparent });
				style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.SearchBar.FontFamilyProperty, Value = "InterRegular" });
				style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.SearchBar.FontSizeProperty, Value = 14d });
				// Together with the width minimum, this keeps the control at least 44 by 44 units,
				// even with the 14-point text.
				style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.VisualElement.MinimumHeightRequestProperty, Value = 44d });
				style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.VisualElement.MinimumWidthRequestProperty, Value = 44d });

				global::Microsoft.Maui.Controls.VisualStateGroup commonStates = new global::Microsoft.Maui.Controls.VisualStateGroup() { Name = "CommonStates" };
				// Normal has no setters, so returning to it leaves the control with the base
				// setters above.
				global::Microsoft.Maui.Controls.VisualState normal = new global::Microsoft.Maui.Controls.VisualState() { Name = "Normal" };
				commonStates.States.Add(normal);

				// Disabled overrides only the text and placeholder colors; the cancel button keeps
				// Gray500.
				global::Microsoft.Maui.Controls.VisualState disabled = new global::Microsoft.Maui.Controls.VisualState() { Name = "Disabled" };
				global::Microsoft.Maui.Controls.AppThemeBinding disabledTextColor = new global::Microsoft.Maui.Controls.AppThemeBinding() { Light = Resource("Gray300"), Dark = Resource("Gray600") };
				disabled.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.SearchBar.TextColorProperty, Value = disabledTextColor });
				global::Microsoft.Maui.Controls.AppThemeBinding disabledPlaceholderColor = new global::Microsoft.Maui.Controls.AppThemeBinding() { Light = Resource("Gray300"), Dark = Resource("Gray600") };
				disabled.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.SearchBar.PlaceholderColorProperty, Value = disabledPlaceholderColor });
				commonStates.States.Add(disabled);

				global::Microsoft.Maui.Controls.VisualStateGroupList visualStateGroups = new global::Microsoft.Maui.Controls.VisualStateGroupList();
				visualStateGroups.Add(commonStates);
				// The groups are attached through a setter, so any SearchBar that uses this style
				// gets the Normal and Disabled states under the CommonStates group name.
				style.Setters.Add(new global::Microsoft.Maui.Controls.Setter() { Property = global::Microsoft.Maui.Controls.VisualStateManager.VisualStateGroupsProperty, Value = visualStateGroups });
				return style;
			}
		}
	}
}
#pragma warning restore
