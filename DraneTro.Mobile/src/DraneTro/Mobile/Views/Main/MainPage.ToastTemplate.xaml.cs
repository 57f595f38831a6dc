/*
 * Builds a toast view in code and looks up its styles by key. The returned border holds a
 * three-column grid: a thin bar, a message label bound to Message, and a dismiss area where a
 * button bound to DismissCommand sits over a tinted icon. FindResource supplies every style,
 * checking four elements' resources in turn and then the application's. The bindings set no
 * source, so they resolve against the BindingContext the border gets.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using DraneTro.Mobile.Localization;
using TintedImage = DraneTro.Mobile.Controls.TintedImage.TintedImage;

namespace DraneTro.Mobile.Views.Main;

public partial class MainPage
{
    private sealed partial class gg
    {
        internal object nse()
        {
            var border = new Border();
            border.SetValue(VisualElement.StyleProperty, FindResource("ToastSurface"));

            // Column 0 is fixed at 4 and column 2 at 40, and the message takes the remaining
            // width. The bar sets no column, so it stays in column 0.
            var layout = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition(new GridLength(4, GridUnitType.Absolute)),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(new GridLength(40, GridUnitType.Absolute))
                }
            };

            var bar = new BoxView();
            bar.SetValue(VisualElement.StyleProperty, FindResource("ToastBar"));
            layout.Children.Add(bar);

            var message = new Label();
            message.SetValue(Grid.ColumnProperty, 1);
            message.SetBinding(Label.TextProperty, new Binding("Message"));
            message.SetValue(VisualElement.StyleProperty, FindResource("ToastMessage"));
            layout.Children.Add(message);

            // A height of 40 with Start alignment keeps the dismiss target square and at the top,
            // even when a long message makes the row taller.
            var dismissArea = new Grid
            {
                HeightRequest = 40d,
                VerticalOptions = LayoutOptions.Start
            };
            dismissArea.SetValue(Grid.ColumnProperty, 2);

            var dismissIcon = new TintedImage();
            dismissIcon.SetValue(VisualElement.StyleProperty, FindResource("ToastDismissIcon"));
            dismissArea.Children.Add(dismissIcon);

            // The button is added after the icon, so it is drawn on top of it and receives the
            // taps.
            var dismissButton = new Button();
            dismissButton.SetValue(VisualElement.StyleProperty, FindResource("ToastDismissHit"));
            dismissButton.SetBinding(Button.CommandProperty, new Binding("DismissCommand"));
            var description = new TrExtension { Key = "toast.dismiss" };
            // ProvideValue is called with a null service provider. The binding it returns becomes
            // the button's screen-reader description for the key toast.dismiss.
            dismissButton.SetBinding(SemanticProperties.DescriptionProperty,
                ((IMarkupExtension<BindingBase>)description).ProvideValue(null));
            dismissArea.Children.Add(dismissButton);

            layout.Children.Add(dismissArea);
            border.Content = layout;
            return border;
        }

        private object FindResource(string key)
        {
            // The array order sets precedence: the first element that holds the key wins, and null
            // elements are skipped.
            foreach (var element in new VisualElement[] { verticalStackLayout13, grid58, grid59, __root })
            {
                if (element != null && element.Resources.TryGetValue(key, out var value))
                    return value;
            }

            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                return appValue;

            // A missing key throws while the toast is being built, instead of leaving a style
            // unset.
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
