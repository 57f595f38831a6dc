/*
 * Builds the table picker dialog in code: a scrim with a dismiss button, then a bordered surface
 * holding a title, a scrollable list of rooms and a cancel button. Each room shows an optional
 * header above wrapping chips, one per table. Bindings expect ShownTableRooms and
 * CloseTablePickerCommand on the dialog's context, Room and Tables on each room item, and Name and
 * SelectCommand on each table. Styles and converters come from Resource, which checks the view's
 * resources first, then the application's, and throws if neither has the key.
 */
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;
using DraneTro.Mobile.Localization;
using DraneTro.Mobile.Resources.Styles;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

/// <summary>Order Entry (SPXOrder04/04.001). ADR-034 / ADR-050.</summary>
public partial class OrderEntryView : BaseShellView<ViewModels.Shell.OrderEntry.OrderEntryHostViewModel>, IOrderEntryView
{
    /// <summary>Table picker dialog: rooms with their tables as selectable chips.</summary>
    private DataTemplate CreateTablePickerDialogTemplate() => new DataTemplate(() =>
    {
        var scrim = new Grid { Style = StyleResource("DialogScrim") };
        // The dismiss button is added before the surface, so it sits beneath it in the Grid and
        // only taps outside the surface reach it.
        scrim.Children.Add(new Button { Style = StyleResource("DialogDismiss") });

        var surface = new Border { Style = StyleResource("DialogSurface") };
        var content = new VerticalStackLayout { Spacing = 14 };

        var title = new Label
        {
            Style = StyleResource("CardTitle"),
            FontSize = 20,
            HorizontalTextAlignment = TextAlignment.Start,
        };
        title.SetBinding(Label.TextProperty, Tr("orders.table.placeholder"));
        content.Children.Add(title);

        // The 420 height cap makes a long room list scroll instead of pushing the cancel button
        // out of view.
        var scroll = new ScrollView { MaximumHeightRequest = 420 };
        var rooms = new VerticalStackLayout { Spacing = 12 };
        rooms.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("ShownTableRooms"));
        BindableLayout.SetItemTemplate(rooms, new DataTemplate(() =>
        {
            var room = new VerticalStackLayout { Spacing = 6 };

            var header = new Label { Style = StyleResource("SectionHeader") };
            header.SetBinding(Label.TextProperty, new Binding("Room"));
            // The header is visible only when IsNotNullOrEmptyConverter accepts the room's Room
            // value.
            header.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("Room", converter: (IValueConverter)Resource("IsNotNullOrEmptyConverter")));
            room.Children.Add(header);

            var tables = new FlexLayout { Wrap = FlexWrap.Wrap };
            tables.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Tables"));
            BindableLayout.SetItemTemplate(tables, new DataTemplate(() =>
            {
                // The right and bottom margins space the chips apart both along a row and between
                // wrapped rows.
                var cell = new Grid { Margin = new Thickness(0, 0, 8, 8) };

                // Label and chip ignore input so taps fall through to the transparent button added
                // after them in the same cell, which runs the table's SelectCommand.
                var name = new Label { Style = StyleResource("FormLabel"), InputTransparent = true };
                name.SetBinding(Label.TextProperty, new Binding("Name"));
                var chip = new Border { Style = StyleResource("ChipOption"), InputTransparent = true, Content = name };
                cell.Children.Add(chip);

                var select = new Button { BackgroundColor = Colors.Transparent };
                select.SetBinding(Button.CommandProperty, new Binding("SelectCommand"));
                cell.Children.Add(select);

                return cell;
            }));
            room.Children.Add(tables);

            return room;
        }));
        scroll.Content = rooms;
        content.Children.Add(scroll);

        var cancel = new Button { Style = StyleResource("DialogBtnOutline") };
        cancel.SetBinding(Button.TextProperty, Tr("common.cancel"));
        cancel.SetBinding(Button.CommandProperty, new Binding("CloseTablePickerCommand"));
        content.Children.Add(cancel);

        surface.Content = content;
        scrim.Children.Add(surface);

        return scrim;
    });

    /// <summary>
    /// The cast throws if the key resolves to something other than a Style.
    /// </summary>
    private Style StyleResource(string key) => (Style)Resource(key);

    private object Resource(string key)
    {
        // A key found in the view's own resources wins over the application's, and a missing key
        // throws KeyNotFoundException instead of returning null.
        if (Resources.TryGetValue(key, out var value))
            return value;
        if (Application.Current?.Resources.TryGetValue(key, out value) == true)
            return value;
        throw new KeyNotFoundException($"Resource '{key}' not found.");
    }
}
