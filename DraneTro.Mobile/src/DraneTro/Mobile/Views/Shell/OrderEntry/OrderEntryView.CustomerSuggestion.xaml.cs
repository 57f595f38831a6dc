using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using DraneTro.Mobile.Views.Base;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;



namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    /// <summary>
    /// Builds one customer suggestion row. Paths are bound by name, so an item needs DisplayName,
    /// Phone, HasPhone, Email, HasEmail and SelectCommand.
    /// </summary>
    private object CreateCustomerSuggestionItem()
    {
        var grid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto),
            },
        };

        var separator = new BoxView
        {
            HeightRequest = 1d,
            HorizontalOptions = LayoutOptions.Fill,
        };
        Grid.SetRow(separator, 0);
        // The separator is LpBorderLight in the light theme and LpBorderDark in the dark theme.
        separator.SetAppTheme(BoxView.ColorProperty, FindStaticResource("LpBorderLight"), FindStaticResource("LpBorderDark"));
        grid.Children.Add(separator);

        // Touches pass through the details and all their children.
        var details = new VerticalStackLayout
        {
            Spacing = 2d,
            Padding = new Thickness(12d, 10d),
            InputTransparent = true,
            CascadeInputTransparent = true,
        };
        Grid.SetRow(details, 1);

        var nameLabel = new Label();
        nameLabel.SetBinding(Label.TextProperty, "DisplayName");
        nameLabel.Style = FindStaticResource("CpName") as Style;
        details.Children.Add(nameLabel);

        var contacts = new HorizontalStackLayout
        {
            Spacing = 10d,
        };

        var phoneLabel = new Label();
        phoneLabel.SetBinding(Label.TextProperty, "Phone");
        phoneLabel.Style = FindStaticResource("CpMeta") as Style;
        phoneLabel.SetBinding(VisualElement.IsVisibleProperty, "HasPhone");
        contacts.Children.Add(phoneLabel);

        var emailLabel = new Label();
        emailLabel.SetBinding(Label.TextProperty, "Email");
        emailLabel.Style = FindStaticResource("CpMeta") as Style;
        emailLabel.SetBinding(VisualElement.IsVisibleProperty, "HasEmail");
        contacts.Children.Add(emailLabel);

        details.Children.Add(contacts);
        grid.Children.Add(details);

        // Added last in the details' row, this transparent button covers them and takes every tap,
        // running SelectCommand. The separator row lies outside it.
        var selectButton = new Button
        {
            BackgroundColor = Colors.Transparent,
        };
        Grid.SetRow(selectButton, 1);
        selectButton.SetBinding(Button.CommandProperty, "SelectCommand");
        grid.Children.Add(selectButton);

        return grid;
    }

}
