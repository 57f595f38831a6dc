/*
 * Builds, in code rather than markup, a modal picker for adding check modifiers. A scrim holds a
 * dismiss button behind a height-capped dialog surface, and the surface holds a title, a search
 * box, a scrolling results area and cancel/confirm buttons. Every control binds by property name
 * to the binding context the template receives, so that source supplies the search text, loading
 * and error state, the modifier list and the commands. Each list entry is built by
 * CreateCheckModifierItem, and styles and converters come from ResolveStaticResource, which throws
 * on a missing key.
 */
using DraneTro.Mobile.Controls;
using DraneTro.Mobile.Localization;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;
using Microsoft.Maui.Controls.Xaml;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    /// <summary>
    /// Returns a DataTemplate whose lambda builds a fresh control tree each time the template is
    /// inflated, so no controls are shared between picker instances.
    /// </summary>
    DataTemplate CreateCheckModifierPickerTemplate()
    {
        return new DataTemplate(() =>
        {
            var scrim = new Grid { Style = (Style)ResolveStaticResource("DialogScrim") };
            // The dismiss button goes in before the surface. Later Grid children draw on top, so
            // the surface covers the button where they overlap and only taps outside the surface
            // reach it.
            scrim.Children.Add(new Button { Style = (Style)ResolveStaticResource("DialogDismiss") });

            // Capping the height at 640 keeps a long result list scrolling inside the star row
            // instead of stretching the dialog off screen.
            var surface = new Border
            {
                Style = (Style)ResolveStaticResource("DialogSurface"),
                MaximumHeightRequest = 640
            };

            // Rows are title, search, results and actions. The star row takes whatever height
            // remains, so the scroll area absorbs overflow while the action buttons stay in view.
            var content = new FitContentGrid
            {
                RowDefinitions = new RowDefinitionCollection(
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Star),
                    new RowDefinition(GridLength.Auto)),
                RowSpacing = 14
            };

            var title = new Label
            {
                Style = (Style)ResolveStaticResource("CardTitle"),
                FontSize = 20,
                HorizontalTextAlignment = TextAlignment.Start
            };
            Grid.SetRow(title, 0);
            title.SetBinding(Label.TextProperty, TrBinding("modifier.picker.title"));
            content.Children.Add(title);

            var search = new Entry();
            Grid.SetRow(search, 1);
            // TwoWay means each keystroke writes back to CheckModSearch. The view itself does no
            // filtering and only shows what CheckModifiers contains.
            search.SetBinding(Entry.TextProperty, new Binding("CheckModSearch", BindingMode.TwoWay));
            search.SetBinding(Entry.PlaceholderProperty, TrBinding("modifier.picker.search"));
            // Each SetThemeResource call gets a pair of resource keys, one for light and one for
            // dark, for the named property.
            SetThemeResource(search, Entry.TextColorProperty, "LpTextLight", "LpTextDark");
            SetThemeResource(search, Entry.PlaceholderColorProperty, "LpMutedLight", "LpMutedDark");
            content.Children.Add(search);

            var scroll = new ScrollView();
            Grid.SetRow(scroll, 2);

            // The loading, empty and error rows sit above the modifiers in the same scroll area.
            // Each row's visibility follows its own source property, so more than one can show at
            // once.
            var list = new VerticalStackLayout { Spacing = 8 };

            var loading = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 20)
            };
            loading.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("CheckModPickerLoading"));
            // Binding IsVisible to the same flag as IsRunning stops the idle indicator from taking
            // up its 20-unit margins in the list.
            loading.SetBinding(VisualElement.IsVisibleProperty, new Binding("CheckModPickerLoading"));
            SetThemeResource(loading, ActivityIndicator.ColorProperty, "LpAccentLight", "LpAccentDark");
            list.Children.Add(loading);

            var empty = new Label
            {
                Style = (Style)ResolveStaticResource("MutedText"),
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 20)
            };
            empty.SetBinding(Label.TextProperty, TrBinding("modifier.picker.empty"));
            empty.SetBinding(VisualElement.IsVisibleProperty, new Binding("NoCheckModResults"));
            list.Children.Add(empty);

            var error = new Label
            {
                Style = (Style)ResolveStaticResource("MutedText"),
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 8)
            };
            error.SetBinding(Label.TextProperty, new Binding("CheckModPickerError"));
            SetThemeResource(error, Label.TextColorProperty, "LpDangerLight", "LpDangerDark");
            // Visibility comes from the same message through the IsNotNullOrEmptyConverter
            // resource, so the label's text and its visibility cannot drift apart.
            error.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("CheckModPickerError", converter: (IValueConverter)ResolveStaticResource("IsNotNullOrEmptyConverter")));
            list.Children.Add(error);

            var modifiers = new VerticalStackLayout();
            // BindableLayout creates one item per element of CheckModifiers, with no
            // virtualization, so every modifier is materialized inside the scroll view.
            modifiers.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("CheckModifiers"));
            BindableLayout.SetItemTemplate(modifiers, new DataTemplate(CreateCheckModifierItem));
            list.Children.Add(modifiers);

            scroll.Content = list;
            content.Children.Add(scroll);

            var actions = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection(
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Star)),
                ColumnSpacing = 10
            };
            Grid.SetRow(actions, 3);

            var cancel = new Button { Style = (Style)ResolveStaticResource("DialogBtnOutline") };
            Grid.SetColumn(cancel, 0);
            cancel.SetBinding(Button.TextProperty, TrBinding("modifier.form.cancel"));
            cancel.SetBinding(Button.CommandProperty, new Binding("CloseCheckModPickerCommand"));
            actions.Children.Add(cancel);

            var confirm = new Button { Style = (Style)ResolveStaticResource("DialogBtnPrimary") };
            Grid.SetColumn(confirm, 1);
            confirm.SetBinding(Button.TextProperty, TrBinding("modifier.picker.addSelected"));
            confirm.SetBinding(Button.CommandProperty, new Binding("ConfirmCheckModPickerCommand"));
            actions.Children.Add(confirm);

            content.Children.Add(actions);

            surface.Content = content;
            scrim.Children.Add(surface);
            return scrim;
        });
    }

    /// <summary>
    /// Each item is a card showing selection state, with a transparent button stacked over it that
    /// receives the tap.
    /// </summary>
    Grid CreateCheckModifierItem()
    {
        var item = new Grid { Margin = new Thickness(0, 0, 0, 8) };

        var card = new Border
        {
            Style = (Style)ResolveStaticResource("Card"),
            InputTransparent = true
        };

        // While IsSelected matches the trigger value, the card stroke becomes the accent brush at
        // thickness 2. The setters revert when it stops matching.
        var selectedTrigger = new DataTrigger(typeof(Border))
        {
            Binding = new Binding("IsSelected"),
            Value = "True"
        };
        selectedTrigger.Setters.Add(new Setter { Property = Border.StrokeProperty, Value = ResolveStaticResource("LpAccentBrush") });
        selectedTrigger.Setters.Add(new Setter { Property = Border.StrokeThicknessProperty, Value = 2d });
        card.Triggers.Add(selectedTrigger);

        var row = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection(
                new ColumnDefinition(new GridLength(24)),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto)),
            ColumnSpacing = 8,
            InputTransparent = true,
            CascadeInputTransparent = true
        };

        var check = new Label
        {
            Text = "✓",
            FontSize = 16,
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetColumn(check, 0);
        check.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSelected"));
        SetThemeResource(check, Label.TextColorProperty, "LpAccentLight", "LpAccentDark");
        row.Children.Add(check);

        var name = new Label
        {
            Style = (Style)ResolveStaticResource("CardSubtitle"),
            HorizontalTextAlignment = TextAlignment.Start,
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetColumn(name, 1);
        name.SetBinding(Label.TextProperty, new Binding("Name"));
        row.Children.Add(name);

        var value = new Label
        {
            Style = (Style)ResolveStaticResource("MutedText"),
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetColumn(value, 2);
        // The converter receives the values in binding order, Price first and then IsPercent, and
        // turns them into the display text.
        value.SetBinding(Label.TextProperty, new MultiBinding
        {
            Converter = (IMultiValueConverter)ResolveStaticResource("ModifierValueConverter"),
            Bindings =
            {
                new Binding("Price"),
                new Binding("IsPercent")
            }
        });
        row.Children.Add(value);

        card.Content = row;
        item.Children.Add(card);

        // Added last and with no row or column set, this button spans the whole item and sits
        // above the card. A tap anywhere on the item runs that item's ToggleCommand. The card and
        // row are input-transparent, so they never intercept the touch.
        var toggle = new Button { BackgroundColor = Colors.Transparent };
        toggle.SetBinding(Button.CommandProperty, new Binding("ToggleCommand"));
        item.Children.Add(toggle);

        return item;
    }

    /// <summary>
    /// Gets the binding the translation markup extension would produce for the key by invoking that
    /// extension directly, without a service provider.
    /// </summary>
    static BindingBase TrBinding(string key)
    {
        return ((IMarkupExtension<BindingBase>)new TrExtension { Key = key }).ProvideValue(null!);
    }

    /// <summary>
    /// Looks in the view's own Resources first, then the application's, so a page-level key
    /// overrides an application one of the same name.
    /// </summary>
    object ResolveStaticResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;

        // The null check covers the case where no Application instance exists, and the lookup then
        // falls through to the throw.
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;

        // Throwing here makes a misspelled or missing key fail when the template is built, instead
        // of producing an unstyled control or a null cast.
        throw new KeyNotFoundException($"Resource '{key}' was not found.");
    }
}
