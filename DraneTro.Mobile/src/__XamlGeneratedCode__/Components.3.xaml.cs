/*
 * Builds three styles: a primary button, a group header label and a large button. Each style mixes
 * fixed setter values with colors looked up by resource key. Some colors come straight from
 * GetStaticResource. Others go through CreateThemeBinding, which resolves a light key and a dark
 * key and wraps both in an AppThemeBinding, so the color follows the app theme. Both button styles
 * also add a CommonStates visual state group through a setter.
 */
using System.Reflection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;

namespace __XamlGeneratedCode__
{
	public partial class __Type50D2D500E00ADA5C : ResourceDictionary
	{
		private sealed partial class ab
		{
			internal object CreatePrimaryButtonStyle()
			{
				var style = new Style(typeof(Button));

				var background = new Setter { Property = VisualElement.BackgroundProperty };
				// The parents array runs from innermost to outermost: the setter, then the style,
				// then __root. This gives the static resource lookup its target chain. This style
				// sets the Brush-typed BackgroundProperty directly, while the large button sets
				// BackgroundColorProperty through a theme binding.
				background.Value = GetStaticResource("LpAccentBrush", new object[] { background, style, __root }, typeof(Setter).GetProperty("Value"), 332, 39);
				style.Setters.Add(background);

				var textColor = new Setter { Property = Button.TextColorProperty };
				textColor.Value = CreateThemeBinding("OnAccentTextLight", "OnAccentTextDark", textColor, style, 333, 38);
				style.Setters.Add(textColor);

				style.Setters.Add(new Setter { Property = Button.FontFamilyProperty, Value = "InterSemiBold" });
				style.Setters.Add(new Setter { Property = Button.FontSizeProperty, Value = 14d });
				// CornerRadius is an int property, so the value is 10 rather than 10d, and the
				// boxed type must match the property.
				style.Setters.Add(new Setter { Property = Button.CornerRadiusProperty, Value = 10 });
				// Thickness(16, 8) gives 16 on the left and right and 8 on the top and bottom.
				style.Setters.Add(new Setter { Property = Button.PaddingProperty, Value = new Thickness(16d, 8d) });
				style.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 40d });
				style.Setters.Add(new Setter { Property = Button.BorderWidthProperty, Value = 0d });

				// Normal has no setters. Going back to it removes the Pressed or Disabled setters,
				// so scale and opacity fall back to the style's base values.
				var normal = new VisualState { Name = "Normal" };
				var pressed = new VisualState { Name = "Pressed" };
				// At scale 0.97, the 40-high button draws about 38.8 high while pressed.
				pressed.Setters.Add(new Setter { Property = VisualElement.ScaleProperty, Value = 0.97d });
				var disabled = new VisualState { Name = "Disabled" };
				disabled.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 0.45d });

				var commonStates = new VisualStateGroup { Name = "CommonStates" };
				commonStates.States.Add(normal);
				commonStates.States.Add(pressed);
				commonStates.States.Add(disabled);

				var visualStates = new VisualStateGroupList();
				visualStates.Add(commonStates);
				style.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = visualStates });

				return style;
			}

			internal object CreateGroupHeaderLabelStyle()
			{
				var style = new Style(typeof(Label));

				var textColor = new Setter { Property = Label.TextColorProperty };
				// This is the only style with no visual states, so the label's look does not
				// change by state.
				textColor.Value = CreateThemeBinding("LpAccentLight", "LpAccentDark", textColor, style, 354, 17);
				style.Setters.Add(textColor);

				style.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = "InterSemiBold" });
				style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 13d });
				style.Setters.Add(new Setter { Property = Label.CharacterSpacingProperty, Value = 0.5d });

				return style;
			}

			internal object CreateLargeButtonStyle()
			{
				var style = new Style(typeof(Button));

				var background = new Setter { Property = VisualElement.BackgroundColorProperty };
				background.Value = CreateThemeBinding("LpBgCard2Light", "LpBgCard2Dark", background, style, 363, 17);
				style.Setters.Add(background);

				var textColor = new Setter { Property = Button.TextColorProperty };
				textColor.Value = CreateThemeBinding("LpTextLight", "LpTextDark", textColor, style, 365, 17);
				style.Setters.Add(textColor);

				style.Setters.Add(new Setter { Property = Button.FontFamilyProperty, Value = "InterSemiBold" });
				style.Setters.Add(new Setter { Property = Button.FontSizeProperty, Value = 20d });
				style.Setters.Add(new Setter { Property = Button.CornerRadiusProperty, Value = 10 });
				style.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 52d });
				style.Setters.Add(new Setter { Property = Button.BorderWidthProperty, Value = 0d });

				// There is no Disabled state here, so a disabled large button keeps its full
				// opacity as far as this style goes.
				var normal = new VisualState { Name = "Normal" };
				var pressed = new VisualState { Name = "Pressed" };
				// This press shrinks slightly more than the primary button's: 0.96 of 52 is about
				// 49.9.
				pressed.Setters.Add(new Setter { Property = VisualElement.ScaleProperty, Value = 0.96d });

				var commonStates = new VisualStateGroup { Name = "CommonStates" };
				commonStates.States.Add(normal);
				commonStates.States.Add(pressed);

				var visualStates = new VisualStateGroupList();
				visualStates.Add(commonStates);
				style.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = visualStates });

				return style;
			}

			/// <summary>
			/// Both lookups share one parents array, with the extension first, and they report the
			/// same line and column. Only the resolved Light and Dark values are copied into a new
			/// AppThemeBinding. The extension itself serves as the lookup target.
			/// </summary>
			private AppThemeBinding CreateThemeBinding(string lightKey, string darkKey, Setter setter, Style style, int line, int column)
			{
				var extension = new AppThemeBindingExtension();
				var parents = new object[] { extension, setter, style, __root };
				extension.Light = GetStaticResource(lightKey, parents, typeof(AppThemeBindingExtension).GetProperty("Light"), line, column);
				extension.Dark = GetStaticResource(darkKey, parents, typeof(AppThemeBindingExtension).GetProperty("Dark"), line, column);
				return new AppThemeBinding { Light = extension.Light, Dark = extension.Dark };
			}

			private object GetStaticResource(string key, object[] parents, PropertyInfo targetProperty, int line, int column)
			{
				// Each call builds a new service provider, so no lookup state is kept between
				// resources.
				var serviceProvider = new XamlServiceProvider(cro);
				// The name scopes are a fresh empty NameScope followed by iNameScope.
				var valueProvider = new SimpleValueTargetProvider(parents, targetProperty, new INameScope[] { new NameScope(), iNameScope }, cro);
				serviceProvider.Add(typeof(IReferenceProvider), valueProvider);
				serviceProvider.Add(typeof(IProvideValueTarget), valueProvider);
				// The line and column go into the provider so that a failed key lookup can report
				// that position.
				serviceProvider.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(line, column)));
				var resource = new StaticResourceExtension { Key = key };
				// The cast calls the non-generic ProvideValue, which returns object, and this
				// method returns that result as is.
				return ((IMarkupExtension)resource).ProvideValue(serviceProvider);
			}
		}
	}
}
