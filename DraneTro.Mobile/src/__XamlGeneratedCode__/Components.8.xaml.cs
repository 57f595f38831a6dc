/*
 * Builds styles in code for a progress bar, a success border, a success label, a success icon and
 * a title label. Each color setter gets its value from ThemeBinding, which resolves a light and a
 * dark resource key through LookupStaticResource and wraps the pair in an AppThemeBinding, so the
 * color follows the app theme. Lookups search this dictionary before the application's resources,
 * so every key used must exist in one of them before a Create method runs. The Create methods
 * share no state, can run in any order and each returns a new Style.
 */
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using DraneTro.Mobile.Controls.TintedImage;

namespace __XamlGeneratedCode__ {

	public partial class __Type50D2D500E00ADA5C : global::Microsoft.Maui.Controls.ResourceDictionary {

		/// <summary>
		/// Returns the first match, so a key defined here hides the application-level entry of the
		/// same name; when there is no current application, only this dictionary is searched before
		/// the throw.
		/// </summary>
		private object LookupStaticResource(string key) {
			if (TryGetValue(key, out var value))
				return value;
			var application = global::Microsoft.Maui.Controls.Application.Current;
			if (application != null && application.Resources.TryGetValue(key, out value))
				return value;
			throw new KeyNotFoundException($"StaticResource not found for key {key}");
		}

		/// <summary>
		/// Both keys are resolved at once, so a missing key throws when the style is built, not
		/// later when the theme changes; the resolved objects are held as they are.
		/// </summary>
		private global::Microsoft.Maui.Controls.AppThemeBinding ThemeBinding(string lightKey, string darkKey) {
			var light = LookupStaticResource(lightKey);
			var dark = LookupStaticResource(darkKey);
			return new global::Microsoft.Maui.Controls.AppThemeBinding {Light = light, Dark = dark};
		}

		private global::Microsoft.Maui.Controls.Style CreateProgressBarStyle() {
			var style = new global::Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.ProgressBar));
			// The filled part of the bar takes the accent color, while the unfilled track uses the
			// border color through the background.
			style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.ProgressBar.ProgressColorProperty, Value = ThemeBinding("LpAccentLight", "LpAccentDark")});
			style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Value = ThemeBinding("LpBorderLight", "LpBorderDark")});
			return style;
		}

		private global::Microsoft.Maui.Controls.Style CreateSuccessBorderStyle() {
			var style = new global::Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.Border));
			// The explicit cast throws InvalidCastException if "SignupInset" resolves to anything
			// other than a Style; this style only adds a success-colored stroke on top of it.
			style.BasedOn = (global::Microsoft.Maui.Controls.Style)LookupStaticResource("SignupInset");
			style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Border.StrokeProperty, Value = ThemeBinding("LpSuccessLight", "LpSuccessDark")});
			return style;
		}

		private global::Microsoft.Maui.Controls.Style CreateSuccessLabelStyle() {
			var style = new global::Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.Label));
			style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterSemiBold" });
			style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 14D });
			style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Label.TextColorProperty, Value = ThemeBinding("LpSuccessTextLight", "LpSuccessTextDark")});
			return style;
		}

		private global::Microsoft.Maui.Controls.Style CreateSuccessIconStyle() {
			// Targeting TintedImage rather than a base type lets the TintColorProperty setter
			// below apply.
			var style = new global::Microsoft.Maui.Controls.Style(typeof(DraneTro.Mobile.Controls.TintedImage.TintedImage));
			style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.VisualElement.WidthRequestProperty, Value = 20D });
			style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, Value = 20D });
			// Start keeps the fixed 20 by 20 icon at the top of its slot instead of stretching or
			// centering it.
			style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.Start });
			style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty, Value = ThemeBinding("LpSuccessLight", "LpSuccessDark")});
			return style;
		}

		private global::Microsoft.Maui.Controls.Style CreateTitleLabelStyle() {
			var style = new global::Microsoft.Maui.Controls.Style(typeof(Microsoft.Maui.Controls.Label));
			style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Label.FontFamilyProperty, Value = "InterBold" });
			style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Label.FontSizeProperty, Value = 20D });
			// Center keeps the title vertically centered in its row, unlike the success icon
			// above.
			style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.View.VerticalOptionsProperty, Value = Microsoft.Maui.Controls.LayoutOptions.Center });
			style.Setters.Add(new global::Microsoft.Maui.Controls.Setter {Property = Microsoft.Maui.Controls.Label.TextColorProperty, Value = ThemeBinding("LpTextLight", "LpTextDark")});
			return style;
		}
	}
}
