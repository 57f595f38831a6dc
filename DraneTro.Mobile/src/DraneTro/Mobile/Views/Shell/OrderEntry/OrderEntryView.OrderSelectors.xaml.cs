/*
 * Builds the order-entry selector area in code as a preview header line over a selectors bar, for
 * this partial view class. The bar holds a table control that is either a picker or a number entry
 * with step buttons. Every element's text, visibility and commands come from bindings named after
 * OrderEntryViewModel properties, so the view model decides what shows.
 */
using Microsoft.Maui.Controls;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    private View CreateOrderSelectorsPart()
    {
        // Preview header: table, order type and pager position
        var previewTableLabel = new Label();
        // The table label and the separator after it share one visibility flag, so both hide
        // together.
        previewTableLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(OrderEntryViewModel.IsTableControlVisible)));
        previewTableLabel.SetBinding(Label.TextProperty, new Binding(nameof(OrderEntryViewModel.PreviewTableLabel)));

        var tableSeparator = new Label { Text = "·" };
        tableSeparator.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(OrderEntryViewModel.IsTableControlVisible)));

        var orderTypeLabel = new Label();
        orderTypeLabel.SetBinding(Label.TextProperty, new Binding(nameof(OrderEntryViewModel.SelectedOrderTypeLabel)));
        orderTypeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(OrderEntryViewModel.IsOrderTypeVisible)));

        var pagerSeparator = new Label { Text = "·" };
        // The pager separator and pager label share HasPreviewPager and appear or vanish as a
        // pair.
        pagerSeparator.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(OrderEntryViewModel.HasPreviewPager)));

        var pagerLabel = new Label();
        pagerLabel.SetBinding(Label.TextProperty, new Binding(nameof(OrderEntryViewModel.PreviewPagerLabel)));
        pagerLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(OrderEntryViewModel.HasPreviewPager)));

        var previewHeader = new HorizontalStackLayout
        {
            Spacing = 6,
            Children = { previewTableLabel, tableSeparator, orderTypeLabel, pagerSeparator, pagerLabel }
        };

        // Selectors bar
        var selectorsBar = new VerticalStackLayout { Spacing = 6 };
        // Hiding this bar also hides every nested control, whatever their own visibility flags
        // say, while the preview header stays shown.
        selectorsBar.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(OrderEntryViewModel.IsSelectorsBarVisible)));

        // This grid has no row or column definitions, so the picker and the number entry share one
        // cell and overlap; their own visibility flags decide which one the user sees.
        var tableControl = new Grid();
        tableControl.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(OrderEntryViewModel.IsTableControlVisible)));

        // Table picker
        var tablePicker = new Grid();
        tablePicker.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(OrderEntryViewModel.IsTablePickerVisible)));

        // This is the first child of the picker grid and is drawn beneath the others; it is shown
        // only while TablePickerOpen is true.
        var pickerDismissLayer = new BoxView { Color = Colors.Transparent };
        pickerDismissLayer.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(OrderEntryViewModel.TablePickerOpen)));

        var selectedTableLabel = new Label();
        selectedTableLabel.SetBinding(Label.TextProperty, new Binding(nameof(OrderEntryViewModel.SelectedTableLabel)));
        selectedTableLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(OrderEntryViewModel.HasSelectedTable)));

        var pickerList = new Border();
        pickerList.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(OrderEntryViewModel.TablePickerOpen)));

        var openPickerButton = new Button();
        // The button's text is not a literal; it is bound through Tr with a resource key.
        openPickerButton.SetBinding(Button.TextProperty, Tr("orders.table.placeholder"));
        openPickerButton.SetBinding(Button.CommandProperty, new Binding(nameof(OrderEntryViewModel.OpenTablePickerCommand)));

        tablePicker.Children.Add(pickerDismissLayer);
        tablePicker.Children.Add(selectedTableLabel);
        tablePicker.Children.Add(pickerList);
        // The order of these Add calls sets the stacking order in the shared cell, so the open
        // button is drawn on top.
        tablePicker.Children.Add(openPickerButton);

        // Table number entry with step buttons
        var tableNumber = new HorizontalStackLayout { Spacing = 4 };
        tableNumber.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(OrderEntryViewModel.IsTableNumberVisible)));

        var tableNumberEntry = new Entry { Keyboard = Keyboard.Numeric };
        // A two-way binding writes typed text back to TableNumberText; the numeric keyboard only
        // changes the on-screen layout, and the value still arrives as a string.
        tableNumberEntry.SetBinding(Entry.TextProperty, new Binding(nameof(OrderEntryViewModel.TableNumberText), BindingMode.TwoWay));

        var stepUpButton = new Button { Text = "+" };
        // The step buttons have no own state; enablement follows the bound commands' CanExecute.
        stepUpButton.SetBinding(Button.CommandProperty, new Binding(nameof(OrderEntryViewModel.StepTableNumberUpCommand)));

        var stepDownButton = new Button { Text = "-" };
        stepDownButton.SetBinding(Button.CommandProperty, new Binding(nameof(OrderEntryViewModel.StepTableNumberDownCommand)));

        tableNumber.Children.Add(tableNumberEntry);
        tableNumber.Children.Add(stepUpButton);
        tableNumber.Children.Add(stepDownButton);

        tableControl.Children.Add(tablePicker);
        tableControl.Children.Add(tableNumber);

        selectorsBar.Children.Add(tableControl);

        // The header is placed above the selectors bar in a single column.
        return new VerticalStackLayout
        {
            Children = { previewHeader, selectorsBar }
        };
    }
}
