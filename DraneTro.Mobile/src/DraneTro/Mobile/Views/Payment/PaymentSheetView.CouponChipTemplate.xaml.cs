/*
 * Builds the visual for one coupon chip: a Grid that stacks a faint accent backdrop, a
 * semi-transparent accent frame and a three-column row holding the coupon code, its name and a
 * close button. Every styled value comes from FindResource, which searches the new item, then a
 * fixed list of the view's elements, then the application's resources, and throws when a key is
 * missing. The labels bind to the item's own BindingContext, while the close button reaches back
 * to the root's BindingContext for its command.
 */
using Microsoft.Maui.Controls.Xaml;

namespace DraneTro.Mobile.Views.Payment;

public partial class PaymentSheetView : ContentView
{
    private sealed partial class fz
    {
        /// <summary>
        /// Each call returns a fresh, independent tree. Children of the outer Grid share one cell
        /// and are drawn in the order added, so the row with the button ends up above both borders.
        /// </summary>
        internal object miq()
        {
            Microsoft.Maui.Controls.Grid item = new Microsoft.Maui.Controls.Grid();

            Microsoft.Maui.Controls.Border backdrop = new Microsoft.Maui.Controls.Border();
            // The new item has no resources of its own yet, so these lookups fall through to the
            // enclosing elements or to application resources.
            backdrop.SetValue(Microsoft.Maui.Controls.VisualElement.StyleProperty, FindResource(item, "PayInputFrame"));
            backdrop.SetValue(Microsoft.Maui.Controls.VisualElement.BackgroundProperty, FindResource(item, "LpAccentBrush"));
            // The accent brush at 0.12 opacity gives only a light tint; the accent frame drawn
            // above it uses 0.35.
            backdrop.SetValue(Microsoft.Maui.Controls.VisualElement.OpacityProperty, 0.12);
            backdrop.SetValue(Microsoft.Maui.Controls.Border.StrokeThicknessProperty, 0.0);
            // In MAUI a HeightRequest of -1 means no explicit height, so the backdrop sizes to the
            // cell.
            backdrop.SetValue(Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, -1.0);
            backdrop.SetValue(Microsoft.Maui.Controls.VisualElement.InputTransparentProperty, true);
            item.Children.Add(backdrop);

            Microsoft.Maui.Controls.Border accentFrame = new Microsoft.Maui.Controls.Border();
            accentFrame.SetValue(Microsoft.Maui.Controls.VisualElement.StyleProperty, FindResource(item, "PayAccentFrame"));
            accentFrame.SetValue(Microsoft.Maui.Controls.VisualElement.OpacityProperty, 0.35);
            accentFrame.SetValue(Microsoft.Maui.Controls.VisualElement.InputTransparentProperty, true);
            item.Children.Add(accentFrame);

            Microsoft.Maui.Controls.Grid row = new Microsoft.Maui.Controls.Grid();
            // Auto, Star, Auto: the code takes its natural width, the close area keeps its fixed
            // 32 units, and the name fills whatever is left.
            row.SetValue(Microsoft.Maui.Controls.Grid.ColumnDefinitionsProperty, new ColumnDefinitionCollection { new ColumnDefinition(Microsoft.Maui.GridLength.Auto), new ColumnDefinition(Microsoft.Maui.GridLength.Star), new ColumnDefinition(Microsoft.Maui.GridLength.Auto) });
            row.SetValue(Microsoft.Maui.Controls.Grid.ColumnSpacingProperty, 8.0);
            // Padding is 10 on the left and 2 on the right, so the close area sits close to the
            // chip's right edge.
            row.SetValue(Microsoft.Maui.Controls.Layout.PaddingProperty, new Microsoft.Maui.Thickness(10.0, 0.0, 2.0, 0.0));

            Microsoft.Maui.Controls.Label codeLabel = new Microsoft.Maui.Controls.Label();
            codeLabel.SetValue(Microsoft.Maui.Controls.Label.FontFamilyProperty, "InterBold");
            codeLabel.SetValue(Microsoft.Maui.Controls.Grid.ColumnProperty, 0);
            Microsoft.Maui.Controls.Xaml.BindingExtension codeBinding = new Microsoft.Maui.Controls.Xaml.BindingExtension();
            codeBinding.Path = "Code";
            codeLabel.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, PaymentSheetView.bkg(codeBinding));
            codeLabel.SetValue(Microsoft.Maui.Controls.Label.FontSizeProperty, 13.0);
            codeLabel.SetValue(Microsoft.Maui.Controls.Label.CharacterSpacingProperty, 0.6);
            codeLabel.SetValue(Microsoft.Maui.Controls.View.VerticalOptionsProperty, Microsoft.Maui.Controls.LayoutOptions.Center);
            // SetAppTheme uses the first value under the light theme and the second under the dark
            // theme, and switches when the theme changes.
            codeLabel.SetAppTheme(Microsoft.Maui.Controls.Label.TextColorProperty, FindResource(item, "LpAccentLight"), FindResource(item, "LpAccentDark"));
            row.Children.Add(codeLabel);

            Microsoft.Maui.Controls.Label nameLabel = new Microsoft.Maui.Controls.Label();
            nameLabel.SetValue(Microsoft.Maui.Controls.Grid.ColumnProperty, 1);
            Microsoft.Maui.Controls.Xaml.BindingExtension nameBinding = new Microsoft.Maui.Controls.Xaml.BindingExtension();
            nameBinding.Path = "Name";
            nameLabel.SetBinding(Microsoft.Maui.Controls.Label.TextProperty, PaymentSheetView.bkh(nameBinding));
            nameLabel.SetValue(Microsoft.Maui.Controls.Label.FontSizeProperty, 13.0);
            nameLabel.SetValue(Microsoft.Maui.Controls.View.VerticalOptionsProperty, Microsoft.Maui.Controls.LayoutOptions.Center);
            // Tail truncation keeps a long name inside the star column instead of pushing the
            // close button out of view.
            nameLabel.SetValue(Microsoft.Maui.Controls.Label.LineBreakModeProperty, Microsoft.Maui.LineBreakMode.TailTruncation);
            nameLabel.SetAppTheme(Microsoft.Maui.Controls.Label.TextColorProperty, FindResource(item, "LpTextLight"), FindResource(item, "LpTextDark"));
            row.Children.Add(nameLabel);

            Microsoft.Maui.Controls.Grid closeArea = new Microsoft.Maui.Controls.Grid();
            closeArea.SetValue(Microsoft.Maui.Controls.Grid.ColumnProperty, 2);
            // A 32 by 32 area around the 12 by 12 icon gives the close button a larger hit target
            // than the glyph.
            closeArea.SetValue(Microsoft.Maui.Controls.VisualElement.WidthRequestProperty, 32.0);
            closeArea.SetValue(Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, 32.0);

            DraneTro.Mobile.Controls.TintedImage.TintedImage closeIcon = new DraneTro.Mobile.Controls.TintedImage.TintedImage();
            closeIcon.SetValue(Microsoft.Maui.Controls.Image.SourceProperty, Microsoft.Maui.Controls.ImageSource.FromFile("close_icon.png"));
            closeIcon.SetValue(Microsoft.Maui.Controls.VisualElement.WidthRequestProperty, 12.0);
            closeIcon.SetValue(Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, 12.0);
            // The icon ignores input, so taps reach the transparent button added after it in the
            // same cell.
            closeIcon.SetValue(Microsoft.Maui.Controls.VisualElement.InputTransparentProperty, true);
            closeIcon.SetAppTheme(DraneTro.Mobile.Controls.TintedImage.TintedImage.TintColorProperty, FindResource(item, "LpMutedLight"), FindResource(item, "LpMutedDark"));
            closeArea.Children.Add(closeIcon);

            Microsoft.Maui.Controls.Button closeButton = new Microsoft.Maui.Controls.Button();
            closeButton.SetValue(Microsoft.Maui.Controls.VisualElement.BackgroundColorProperty, Microsoft.Maui.Graphics.Colors.Transparent);
            closeButton.SetValue(Microsoft.Maui.Controls.Button.BorderWidthProperty, 0.0);
            // Inside the chip the BindingContext is the coupon itself, so the command is taken
            // from the root's BindingContext through an explicit source.
            closeButton.SetBinding(Microsoft.Maui.Controls.Button.CommandProperty, new Microsoft.Maui.Controls.Binding("BindingContext.RemoveCouponCommand", source: __root));
            Microsoft.Maui.Controls.Xaml.BindingExtension parameterBinding = new Microsoft.Maui.Controls.Xaml.BindingExtension();
            // The path "." passes the whole item context as the parameter, letting the command
            // know which coupon to remove.
            parameterBinding.Path = ".";
            closeButton.SetBinding(Microsoft.Maui.Controls.Button.CommandParameterProperty, PaymentSheetView.bki(parameterBinding));
            closeArea.Children.Add(closeButton);

            row.Children.Add(closeArea);
            item.Children.Add(row);
            return item;
        }

        /// <summary>
        /// Returns the first match in search order, so a key defined on an earlier owner shadows
        /// the same key further out.
        /// </summary>
        private object FindResource(Microsoft.Maui.Controls.VisualElement item, string key)
        {
            Microsoft.Maui.Controls.VisualElement[] owners =
            {
                item,
                verticalStackLayout10,
                verticalStackLayout11,
                verticalStackLayout12,
                scrollView1,
                fitContentGrid1,
                border7,
                grid12,
                grid28,
                __root
            };
            // Owners that are still null are skipped rather than stopping the search.
            foreach (Microsoft.Maui.Controls.VisualElement owner in owners)
            {
                if (owner != null && owner.Resources.TryGetValue(key, out object value))
                    return value;
            }
            // Application resources are consulted last, and only when an application instance
            // exists.
            if (Microsoft.Maui.Controls.Application.Current != null && Microsoft.Maui.Controls.Application.Current.Resources.TryGetValue(key, out object appValue))
                return appValue;
            // A missing key fails the whole build with the key named, instead of quietly leaving
            // the property unset.
            throw new XamlParseException($"StaticResource not found for key {key}");
        }
    }
}
