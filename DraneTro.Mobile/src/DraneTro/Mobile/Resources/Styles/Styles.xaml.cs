/*
 * Builds MAUI styles in code for buttons and check boxes, each pairing base setters with a
 * CommonStates visual state group whose Disabled state swaps in gray colors. Every color goes
 * through Themed, which looks up a light key and a dark key and wraps both values in an
 * AppThemeBinding. Lookups search this dictionary, then the application's resources, and throw if
 * a key is in neither.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace DraneTro.Mobile.Resources.Styles;

public partial class Styles : ResourceDictionary
{
	public Styles()
	{
		// This loads the XAML-defined entries, so it must run before any style builder if their
		// color keys are defined there.
		InitializeComponent();
	}

	private Style CreateButtonStyle()
	{
		var style = new Style(typeof(Button));

		style.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Themed("White", "PrimaryDarkText") });
		style.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Themed("Primary", "PrimaryDark") });
		style.Setters.Add(new Setter { Property = Button.FontFamilyProperty, Value = "InterRegular" });
		style.Setters.Add(new Setter { Property = Button.FontSizeProperty, Value = 14d });
		style.Setters.Add(new Setter { Property = Button.BorderWidthProperty, Value = 0d });
		style.Setters.Add(new Setter { Property = Button.CornerRadiusProperty, Value = 8 });
		style.Setters.Add(new Setter { Property = Button.PaddingProperty, Value = new Thickness(14d, 10d) });
		// The 44-unit minimums keep the touch target at least 44 by 44, even for a short label.
		style.Setters.Add(new Setter { Property = VisualElement.MinimumHeightRequestProperty, Value = 44d });
		style.Setters.Add(new Setter { Property = VisualElement.MinimumWidthRequestProperty, Value = 44d });

		var commonStates = new VisualStateGroup { Name = "CommonStates" };
		// The empty Normal state lets the visual state manager leave Disabled, which removes its
		// gray setters and restores the base colors.
		commonStates.States.Add(new VisualState { Name = "Normal" });

		var disabled = new VisualState { Name = "Disabled" };
		disabled.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Themed("Gray950", "Gray200") });
		disabled.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Themed("Gray200", "Gray600") });
		commonStates.States.Add(disabled);

		commonStates.States.Add(new VisualState { Name = "PointerOver" });

		var groups = new VisualStateGroupList();
		groups.Add(commonStates);
		style.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = groups });

		return style;
	}

	private Style CreateCheckBoxStyle()
	{
		var style = new Style(typeof(CheckBox));

		style.Setters.Add(new Setter { Property = CheckBox.ColorProperty, Value = Themed("Primary", "White") });
		style.Setters.Add(new Setter { Property = VisualElement.MinimumHeightRequestProperty, Value = 44d });
		style.Setters.Add(new Setter { Property = VisualElement.MinimumWidthRequestProperty, Value = 44d });

		var commonStates = new VisualStateGroup { Name = "CommonStates" };
		commonStates.States.Add(new VisualState { Name = "Normal" });

		var disabled = new VisualState { Name = "Disabled" };
		disabled.Setters.Add(new Setter { Property = CheckBox.ColorProperty, Value = Themed("Gray300", "Gray600") });
		commonStates.States.Add(disabled);

		var groups = new VisualStateGroupList();
		groups.Add(commonStates);
		style.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = groups });

		return style;
	}

	private AppThemeBinding Themed(string lightKey, string darkKey)
	{
		// Both keys are resolved at once, so a missing dark key throws even while the app is in
		// light theme.
		var light = StaticResource(lightKey);
		var dark = StaticResource(darkKey);
		return new AppThemeBinding { Light = light, Dark = dark };
	}

	private object StaticResource(string key)
	{
		if (TryGetValue(key, out var value))
			return value;

		// A key defined in this dictionary shadows the same key at application level.
		if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
			return value;

		throw new KeyNotFoundException($"StaticResource not found for key {key}");
	}
}
