/*
 * Builds, in code, a full-screen overlay that holds the table and order-type dropdowns. It is
 * shown while IsSelectDropdownOpen is true, and each dropdown has its own open flag.
 * CreateSelectDropdownOverlay puts a transparent tap layer behind a row of two auto-width columns:
 * the table list grouped by room, and the order-type list. The static factories build the item
 * templates. Bindings give no source, so they resolve against the inherited BindingContext, and
 * template items resolve against their own item.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    private View CreateSelectDropdownOverlay(Grid tableAnchor)
    {
        // The overlay's children share one cell. The dismiss layer is added first so the dropdown
        // row sits above it.
        var overlay = new Grid();
        overlay.SetBinding(IsVisibleProperty, nameof(OrderEntryViewModel.IsSelectDropdownOpen));

        // A tap anywhere outside a dropdown lands on this layer and runs
        // CloseSelectDropdownsCommand.
        var dismissTap = new TapGestureRecognizer();
        dismissTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(OrderEntryViewModel.CloseSelectDropdownsCommand));
        var dismissLayer = new BoxView { Color = Colors.Transparent };
        dismissLayer.GestureRecognizers.Add(dismissTap);
        overlay.Children.Add(dismissLayer);

        var dropdownRow = new Grid
        {
            VerticalOptions = LayoutOptions.Start,
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Auto)
            }
        };

        var tableColumn = new VerticalStackLayout();
        tableColumn.SetBinding(IsVisibleProperty, nameof(OrderEntryViewModel.IsTableControlVisible));

        // Hidden elements take no space in a stack layout. So this spacer pushes the table
        // dropdown down only while the delivery client is visible.
        var deliverySpacer = new BoxView { Color = Colors.Transparent };
        deliverySpacer.SetBinding(IsVisibleProperty, nameof(OrderEntryViewModel.IsDeliveryClientVisible));
        tableColumn.Children.Add(deliverySpacer);

        var tableDropdown = new Border();
        // This ties the dropdown's width to the anchor's width, so the two stay the same width
        // when the anchor resizes.
        tableDropdown.SetBinding(WidthRequestProperty, new Binding(nameof(Width), source: tableAnchor));
        tableDropdown.SetBinding(IsVisibleProperty, nameof(OrderEntryViewModel.IsTableDropdownOpen));

        var roomList = new VerticalStackLayout();
        BindableLayout.SetItemTemplate(roomList, new DataTemplate(CreateTableRoomView));
        roomList.SetBinding(BindableLayout.ItemsSourceProperty, nameof(OrderEntryViewModel.ShownTableRooms));
        // The room list scrolls inside the border, but the order-type list below does not.
        tableDropdown.Content = new ScrollView { Content = roomList };
        tableColumn.Children.Add(tableDropdown);

        Grid.SetColumn(tableColumn, 0);
        dropdownRow.Children.Add(tableColumn);

        var orderTypeDropdown = new Border { VerticalOptions = LayoutOptions.Start };
        orderTypeDropdown.SetBinding(IsVisibleProperty, nameof(OrderEntryViewModel.IsOrderTypeDropdownOpen));
        // When the table column is hidden, this moves the order-type dropdown into column 0. When
        // IsTableControlVisible turns true again, the setter is undone and the column returns to
        // 1.
        orderTypeDropdown.Triggers.Add(new DataTrigger(typeof(Border))
        {
            Binding = new Binding(nameof(OrderEntryViewModel.IsTableControlVisible)),
            Value = false,
            Setters = { new Setter { Property = Grid.ColumnProperty, Value = 0 } }
        });

        var orderTypeList = new VerticalStackLayout();
        // Each option is the select row, whose button runs the option's SelectCommand.
        BindableLayout.SetItemTemplate(orderTypeList, new DataTemplate(CreateSelectOptionItem));
        orderTypeList.SetBinding(BindableLayout.ItemsSourceProperty, nameof(OrderEntryViewModel.ShownOrderTypes));
        orderTypeDropdown.Content = orderTypeList;

        Grid.SetColumn(orderTypeDropdown, 1);
        dropdownRow.Children.Add(orderTypeDropdown);

        overlay.Children.Add(dropdownRow);
        return overlay;
    }

    /// <summary>
    /// Builds the template for one room group: a bold header, then that group's tables, each made
    /// by CreateTableOptionView. The method returns object to fit the DataTemplate factory.
    /// </summary>
    private static object CreateTableRoomView()
    {
        var roomHeader = new Label { FontAttributes = FontAttributes.Bold };
        roomHeader.SetBinding(Label.TextProperty, nameof(TableRoomGroup.Room));
        // The header shows only when the group's ShowHeader is true. The tables still show when it
        // is false.
        roomHeader.SetBinding(IsVisibleProperty, nameof(TableRoomGroup.ShowHeader));

        var tableList = new VerticalStackLayout();
        BindableLayout.SetItemTemplate(tableList, new DataTemplate(CreateTableOptionView));
        tableList.SetBinding(BindableLayout.ItemsSourceProperty, nameof(TableRoomGroup.Tables));

        return new VerticalStackLayout { Children = { roomHeader, tableList } };
    }

    /// <summary>
    /// Builds one table row, whose binding context is a TableOption.
    /// </summary>
    private static object CreateTableOptionView()
    {
        var option = new Border();
        option.Triggers.Add(CreateSelectedBackgroundTrigger(nameof(TableOption.IsSelected)));

        var name = new Label();
        name.SetBinding(Label.TextProperty, nameof(TableOption.Name));
        name.Triggers.Add(CreateSelectedTextTrigger(nameof(TableOption.IsSelected)));
        option.Content = name;

        // Tapping the row runs the option's own SelectCommand.
        var selectTap = new TapGestureRecognizer();
        selectTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(TableOption.SelectCommand));
        option.GestureRecognizers.Add(selectTap);

        return option;
    }

    /// <summary>
    /// Builds an order-type row with the same highlight triggers as a table row, but with no tap
    /// handler.
    /// </summary>
    private static object CreateOrderTypeOptionView()
    {
        var option = new Border();
        option.Triggers.Add(CreateSelectedBackgroundTrigger(nameof(OrderTypeOption.IsSelected)));

        var label = new Label();
        label.SetBinding(Label.TextProperty, nameof(OrderTypeOption.Label));
        label.Triggers.Add(CreateSelectedTextTrigger(nameof(OrderTypeOption.IsSelected)));
        option.Content = label;

        return option;
    }

    /// <summary>
    /// The trigger binds the path against the element's item. For example, with IsSelected true the
    /// background becomes LightGray, and it returns to normal when the value changes.
    /// </summary>
    private static DataTrigger CreateSelectedBackgroundTrigger(string path)
    {
        return new DataTrigger(typeof(Border))
        {
            Binding = new Binding(path),
            Value = true,
            Setters = { new Setter { Property = VisualElement.BackgroundColorProperty, Value = Colors.LightGray } }
        };
    }

    /// <summary>
    /// Works like the background trigger, but makes the label bold while the bound value is true.
    /// </summary>
    private static DataTrigger CreateSelectedTextTrigger(string path)
    {
        return new DataTrigger(typeof(Label))
        {
            Binding = new Binding(path),
            Value = true,
            Setters = { new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold } }
        };
    }
}
