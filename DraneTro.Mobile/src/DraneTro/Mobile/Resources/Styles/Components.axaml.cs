/*
 * Builds MAUI styles in code for this resource dictionary. Each factory either derives from a
 * named base style and shrinks it, or sets fixed sizes and light/dark colour pairs. Every key is
 * resolved when the factory runs, so base styles and colour resources must already be registered.
 */
namespace DraneTro.Mobile.Resources.Styles
{
    using System.Collections.Generic;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Controls.Xaml;
    using TintedImageControl = DraneTro.Mobile.Controls.TintedImage.TintedImage;

    public partial class Components : ResourceDictionary
    {
        /// <summary>
        /// Looks in this dictionary first, then in the application's resources, so a local entry
        /// shadows an application-wide one with the same key. It throws rather than returning null,
        /// so a missing key fails while the style is being built.
        /// </summary>
        private object FindResource(string key)
        {
            if (TryGetValue(key, out object value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }

        /// <summary>
        /// Both colours are looked up at once, so either missing key throws here. The returned
        /// binding then switches between the two values whenever the app theme changes.
        /// </summary>
        private BindingBase ThemeResource(string lightKey, string darkKey)
        {
            AppThemeBindingExtension extension = new AppThemeBindingExtension
            {
                Light = FindResource(lightKey),
                Dark = FindResource(darkKey)
            };
            // ProvideValue gets no service provider, so this only works while the extension needs
            // none to build its binding.
            return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
        }

        internal Style CreateVerticalDividerStyle()
        {
            Style style = new Style(typeof(BoxView));
            // The divider is one unit wide, stretched to full height and pinned to the trailing
            // edge of its layout slot.
            style.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 1d });
            style.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });
            style.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Fill });
            style.Setters.Add(new Setter { Property = BoxView.ColorProperty, Value = ThemeResource("LpBorderLight", "LpBorderDark") });
            return style;
        }

        internal Style CreateSmallNavIconStyle()
        {
            // The cast throws InvalidCastException if the "NavIcon" resource exists but is not a
            // Style.
            Style style = new Style(typeof(TintedImageControl))
            {
                BasedOn = (Style)FindResource("NavIcon")
            };
            // Only the size is changed; tint and other setters come from the base style.
            style.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 12d });
            style.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 12d });
            return style;
        }

        internal Style CreateHorizontalDividerStyle()
        {
            Style style = new Style(typeof(BoxView));
            style.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 1d });
            // Thickness(-8, 0) gives -8 left and right and 0 top and bottom, so the line extends 8
            // units past each side of its slot.
            style.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(-8d, 0d) });
            style.Setters.Add(new Setter { Property = BoxView.ColorProperty, Value = ThemeResource("LpBorderLight", "LpBorderDark") });
            return style;
        }

        internal Style CreateCompactBetaBannerStyle()
        {
            Style style = new Style(typeof(Border))
            {
                BasedOn = (Style)FindResource("BetaBanner")
            };
            // Thickness(10, 8) means 10 left and right and 8 top and bottom.
            style.Setters.Add(new Setter { Property = Border.PaddingProperty, Value = new Thickness(10d, 8d) });
            // Adds 8 units of space above the banner only.
            style.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0d, 8d, 0d, 0d) });
            return style;
        }

        internal Style CreateCompactBetaBannerTitleStyle()
        {
            Style style = new Style(typeof(Label))
            {
                BasedOn = (Style)FindResource("BetaBannerTitle")
            };
            // Sets a 12 font size for the title, overriding whatever the base title style sets.
            style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 12d });
            return style;
        }

        internal Style CreateCompactBetaBannerBodyStyle()
        {
            Style style = new Style(typeof(Label))
            {
                BasedOn = (Style)FindResource("BetaBannerBody")
            };
            // The body gets 11, one step below the compact title's 12.
            style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 11d });
            return style;
        }

        internal Style CreateCompactBetaBannerIconStyle()
        {
            Style style = new Style(typeof(TintedImageControl))
            {
                BasedOn = (Style)FindResource("BetaBannerIcon")
            };
            // Shrinks the icon to 14 by 14 to match the compact banner's smaller text.
            style.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 14d });
            style.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 14d });
            return style;
        }

        internal Style CreateThemedOutlineButtonStyle()
        {
            Style style = new Style(typeof(Button))
            {
                BasedOn = (Style)FindResource("OutlineButton")
            };
            // Only the text and border colours change; every other setter is inherited from
            // "OutlineButton".
            style.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = ThemeResource("LpTextLight", "LpTextDark") });
            style.Setters.Add(new Setter { Property = Button.BorderColorProperty, Value = ThemeResource("LpBorderLight", "LpBorderDark") });
            return style;
        }
    }
}
