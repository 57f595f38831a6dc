/*
 * Builds .NET MAUI Style objects in code for buttons, borders and labels, returning a new Style
 * from each factory method. Several styles inherit from a base style fetched by key, and colors
 * come from AppThemeBinding pairs so light and dark themes use different resources. Every lookup
 * goes through GetStaticResource, so those base styles and color keys must already be registered
 * before any factory runs.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace __XamlGeneratedCode__
{
	public partial class __Type50D2D500E00ADA5C : ResourceDictionary
	{
		internal Style CreateLpPinKeyStyle()
		{
			// Setters added here override matching ones inherited from "PinKey"; if that key
			// resolves to something other than a Style, the cast throws.
			var style = new Style(typeof(Button))
			{
				BasedOn = (Style)GetStaticResource("PinKey")
			};
			style.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Colors.Transparent });
			style.Setters.Add(new Setter
			{
				Property = Button.TextColorProperty,
				Value = new AppThemeBinding { Light = GetStaticResource("LpMutedLight"), Dark = GetStaticResource("LpMutedDark") }
			});
			style.Setters.Add(new Setter { Property = Button.FontSizeProperty, Value = 22d });

			var commonStates = new VisualStateGroup { Name = "CommonStates" };
			// The empty Normal state lets the button fall back to the style's own setters when it
			// leaves Pressed or Disabled.
			commonStates.States.Add(new VisualState { Name = "Normal" });

			var pressed = new VisualState { Name = "Pressed" };
			// Pressed keeps the background transparent and only switches the text to the accent
			// color pair.
			pressed.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Colors.Transparent });
			pressed.Setters.Add(new Setter
			{
				Property = Button.TextColorProperty,
				Value = new AppThemeBinding { Light = GetStaticResource("LpAccentLight"), Dark = GetStaticResource("LpAccentDark") }
			});
			commonStates.States.Add(pressed);

			var disabled = new VisualState { Name = "Disabled" };
			// Disabled only dims the button to 40% opacity, so the muted text color stays in
			// effect.
			disabled.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0.4d });
			commonStates.States.Add(disabled);

			var stateGroups = new VisualStateGroupList();
			stateGroups.Add(commonStates);
			// Setting the group list through a style setter gives these states to every button
			// that uses this style.
			style.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = stateGroups });
			return style;
		}

		internal Style CreateLpCardTransparentStyle()
		{
			var style = new Style(typeof(Border))
			{
				BasedOn = (Style)GetStaticResource("Card")
			};
			// This style and the next both extend "Card" and differ only in padding: 0 versus 20
			// on every side.
			style.Setters.Add(new Setter { Property = Border.PaddingProperty, Value = new Thickness(0d) });
			return style;
		}

		internal Style CreateCardStyle()
		{
			var style = new Style(typeof(Border))
			{
				BasedOn = (Style)GetStaticResource("Card")
			};
			style.Setters.Add(new Setter { Property = Border.PaddingProperty, Value = new Thickness(20d) });
			return style;
		}

		internal Style CreateLpTextStyle()
		{
			var style = new Style(typeof(Label));
			style.Setters.Add(new Setter
			{
				Property = Label.TextColorProperty,
				Value = new AppThemeBinding { Light = GetStaticResource("LpTextLight"), Dark = GetStaticResource("LpTextDark") }
			});
			style.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "InterBold" });
			style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 15d });
			return style;
		}

		internal Style CreateLpSubTextStyle()
		{
			var style = new Style(typeof(Label));
			style.Setters.Add(new Setter
			{
				Property = Label.TextColorProperty,
				Value = new AppThemeBinding { Light = GetStaticResource("LpMutedLight"), Dark = GetStaticResource("LpMutedDark") }
			});
			style.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "InterRegular" });
			style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 13d });
			return style;
		}

		internal Style CreateLpSectionHeaderStyle()
		{
			var style = new Style(typeof(Label))
			{
				BasedOn = (Style)GetStaticResource("SectionHeader")
			};
			// Thickness arguments are left, top, right, bottom: 4 on each side, 12 above and 6
			// below.
			style.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(4d, 12d, 4d, 6d) });
			style.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
			return style;
		}

		internal Style CreateLpFormLabelStyle()
		{
			var style = new Style(typeof(Label))
			{
				BasedOn = (Style)GetStaticResource("FormLabel")
			};
			style.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
			return style;
		}

		private object GetStaticResource(string key)
		{
			// The dictionary's own entries win over application resources. A key found only in
			// Application.Current.Resources is returned from the second check. When
			// Application.Current is null, only this dictionary is searched, and a key missing
			// from every searched place throws.
			if (TryGetValue(key, out var value))
				return value;
			if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			throw new KeyNotFoundException($"StaticResource not found for key {key}");
		}
	}
}
