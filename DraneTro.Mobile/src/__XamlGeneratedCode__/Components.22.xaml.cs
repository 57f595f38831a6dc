/*
 * Builds two code-defined styles, one for a status Label and one for a TintedImage clear icon,
 * that share a three-state color scheme. Each style's base color comes from the danger resource
 * pair, and data triggers bound to IsWarning and IsSuccess on the binding context swap in the
 * accent or success pair. Every color is an AppThemeBinding whose light and dark values are looked
 * up once, at style creation, from this dictionary or else the application's resources.
 */
using __XamlGeneratedCode__;
using System;
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;
using DraneTro.Mobile.Controls.TintedImage;
using System.Runtime.CompilerServices;
using global::System.Reflection;

namespace __XamlGeneratedCode__
{
	public partial class Components : global::Microsoft.Maui.Controls.ResourceDictionary
	{
		/// <summary>
		/// Status labels are 13pt, medium-weight and word-wrapped, so long messages grow the label
		/// vertically instead of being cut off.
		/// </summary>
		private Style CreateEditorStatusTextStyle()
		{
			var style = new Style(typeof(Label));
			style.Triggers.Add(CreateStateTrigger(typeof(Label), "IsWarning", Label.TextColorProperty, "LpAccentLight", "LpAccentDark"));
			style.Triggers.Add(CreateStateTrigger(typeof(Label), "IsSuccess", Label.TextColorProperty, "LpSuccessTextLight", "LpSuccessTextDark"));
			style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 13d });
			style.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "InterMedium" });
			// Thickness order is left, top, right, bottom, so the label is inset 12 from the left,
			// padded 10 above and below, and has no right margin.
			style.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(12d, 10d, 0d, 10d) });
			style.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
			style.Setters.Add(new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.WordWrap });
			// The danger color is the default; an active IsWarning or IsSuccess trigger replaces
			// it.
			style.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = CreateThemedResource("LpDangerTextLight", "LpDangerTextDark") });
			return style;
		}

		private Style CreateClearButtonStyle()
		{
			var style = new Style(typeof(TintedImage));
			style.Triggers.Add(CreateStateTrigger(typeof(TintedImage), "IsWarning", TintedImage.TintColorProperty, "LpAccentLight", "LpAccentDark"));
			style.Triggers.Add(CreateStateTrigger(typeof(TintedImage), "IsSuccess", TintedImage.TintColorProperty, "LpSuccessTextLight", "LpSuccessTextDark"));
			style.Setters.Add(new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile("close_icon.png") });
			style.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 12d });
			style.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 12d });
			style.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0.6 });
			// Input transparency lets taps pass through the icon to whatever lies beneath it.
			style.Setters.Add(new Setter { Property = VisualElement.InputTransparentProperty, Value = true });
			style.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
			style.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
			style.Setters.Add(new Setter { Property = TintedImage.TintColorProperty, Value = CreateThemedResource("LpDangerTextLight", "LpDangerTextDark") });
			return style;
		}

		/// <summary>
		/// Creates a DataTrigger that sets the given property to the themed color pair while the
		/// bound path matches "True".
		/// </summary>
		private DataTrigger CreateStateTrigger(Type targetType, string path, BindableProperty property, string lightKey, string darkKey)
		{
			var trigger = new DataTrigger(targetType)
			{
				Binding = new Binding(path),
				Value = "True"
			};
			trigger.Setters.Add(new Setter { Property = property, Value = CreateThemedResource(lightKey, darkKey) });
			return trigger;
		}

		private AppThemeBinding CreateThemedResource(string lightKey, string darkKey)
		{
			// Both keys are resolved immediately, so a missing key fails here rather than when the
			// theme changes.
			return new AppThemeBinding { Light = LookupResource(lightKey), Dark = LookupResource(darkKey) };
		}

		private object LookupResource(string key)
		{
			// Local keys take precedence over application-level ones with the same name.
			if (TryGetValue(key, out var value))
				return value;
			if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			// Without a match in either dictionary, building the style throws, so these resources
			// must be registered before the style is created.
			throw new KeyNotFoundException($"StaticResource not found for key {key}");
		}
	}
}
