/*
 * Builds DatePicker and Editor styles in code. Each style gets theme-dependent colors, fixed
 * fonts, a 44-unit minimum touch size and a CommonStates group whose Disabled state dims the text.
 * Colors go from key to value through CreateThemeBinding and FindStaticResource, which search
 * __root first and then the application resources. A missing key throws KeyNotFoundException, so
 * these styles can only be built once the color entries are loaded.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls.Xaml;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace DraneTro.Mobile;

	public partial class Styles : ResourceDictionary
	{
		private sealed partial class ai
		{
			internal Style CreateDatePickerStyle()
			{
				var style = new Style(typeof(DatePicker));
				style.Setters.Add(new Setter { Property = DatePicker.TextColorProperty, Value = CreateThemeBinding("Gray900", "White") });
				style.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Colors.Transparent });
				style.Setters.Add(new Setter { Property = DatePicker.FontFamilyProperty, Value = "InterRegular" });
				style.Setters.Add(new Setter { Property = DatePicker.FontSizeProperty, Value = 14d });
				style.Setters.Add(new Setter { Property = VisualElement.MinimumHeightRequestProperty, Value = 44d });
				style.Setters.Add(new Setter { Property = VisualElement.MinimumWidthRequestProperty, Value = 44d });

				var commonStates = new VisualStateGroup { Name = "CommonStates" };
				// Normal has no setters, so leaving Disabled makes the visual state manager fall
				// back to the style-level values.
				commonStates.States.Add(new VisualState { Name = "Normal" });
				var disabledState = new VisualState { Name = "Disabled" };
				// Disabled text uses Gray200 in light theme and Gray500 in dark. The Editor uses
				// Gray300 and Gray600 instead.
				disabledState.Setters.Add(new Setter { Property = DatePicker.TextColorProperty, Value = CreateThemeBinding("Gray200", "Gray500") });
				commonStates.States.Add(disabledState);

				var visualStateGroups = new VisualStateGroupList();
				visualStateGroups.Add(commonStates);
				style.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = visualStateGroups });
				return style;
			}

			internal Style CreateEditorStyle()
			{
				var style = new Style(typeof(Editor));
				style.Setters.Add(new Setter { Property = Editor.TextColorProperty, Value = CreateThemeBinding("Black", "White") });
				style.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Colors.Transparent });
				style.Setters.Add(new Setter { Property = Editor.FontFamilyProperty, Value = "InterRegular" });
				style.Setters.Add(new Setter { Property = Editor.FontSizeProperty, Value = 14d });
				// The placeholder reuses the same keys as the DatePicker's disabled text color.
				style.Setters.Add(new Setter { Property = Editor.PlaceholderColorProperty, Value = CreateThemeBinding("Gray200", "Gray500") });
				style.Setters.Add(new Setter { Property = VisualElement.MinimumHeightRequestProperty, Value = 44d });
				style.Setters.Add(new Setter { Property = VisualElement.MinimumWidthRequestProperty, Value = 44d });

				var commonStates = new VisualStateGroup { Name = "CommonStates" };
				commonStates.States.Add(new VisualState { Name = "Normal" });
				var disabledState = new VisualState { Name = "Disabled" };
				disabledState.Setters.Add(new Setter { Property = Editor.TextColorProperty, Value = CreateThemeBinding("Gray300", "Gray600") });
				commonStates.States.Add(disabledState);

				var visualStateGroups = new VisualStateGroupList();
				visualStateGroups.Add(commonStates);
				style.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = visualStateGroups });
				return style;
			}

			/// <summary>
			/// Both keys are resolved when the binding is created, so the binding holds the values.
			/// Replacing a dictionary entry later does not change styles already built.
			/// </summary>
			private AppThemeBinding CreateThemeBinding(string lightKey, string darkKey)
				=> new AppThemeBinding { Light = FindStaticResource(lightKey), Dark = FindStaticResource(darkKey) };

			private object FindStaticResource(string key)
			{
				// Lookup order matters: a key in __root shadows the same key in the application
				// resources.
				if (__root != null && __root.TryGetValue(key, out var value))
				{
					return value;
				}

				if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				{
					return value;
				}

				// For example, CreateThemeBinding("Black", "White") throws if "White" exists in
				// neither dictionary, and no style is returned.
				throw new KeyNotFoundException($"StaticResource not found for key {key}");
			}
		}
	}
