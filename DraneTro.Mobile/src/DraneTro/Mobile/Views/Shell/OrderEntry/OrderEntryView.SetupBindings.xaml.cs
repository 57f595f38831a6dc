/*
 * Connects the order-entry page's named controls to view-model properties in code, once per page,
 * from the constructor. The binding paths come from OrderEntryViewModel member names through
 * nameof, so renaming a property there also renames the path. None of the bindings sets a Source,
 * so each one resolves against the BindingContext that the control inherits. The bindings cover
 * the payment button's total, the split-layout flag, the open state of each sheet and the client
 * card.
 */
using Microsoft.Maui.Controls;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    public OrderEntryView(OrderEntryHostViewModel viewModel) : base(viewModel)
    {
        // The named control fields are only filled in once the XAML has loaded, so SetupBindings
        // must run after this call.
        InitializeComponent();
        SetupBindings();
    }

    private void SetupBindings()
    {
        // The converter turns DiscountedTotal into display text, so the button's label is the
        // discounted total.
        ProceedPaymentButton.SetBinding(Button.TextProperty,
            new Binding(nameof(OrderEntryViewModel.DiscountedTotal),
                converter: OrderEntryConverters.MoneyDisplayConverter));

        // Both layouts bind to the same IsSplitLayout flag, so they switch between split and
        // single mode together.
        FitOrderContent.SetBinding(ContainerSizingLayout.IsSplitLayoutProperty,
            new Binding(nameof(OrderEntryViewModel.IsSplitLayout)));
        MiniWideShellView.SetBinding(ContainerSizingLayout.IsSplitLayoutProperty,
            new Binding(nameof(OrderEntryViewModel.IsSplitLayout)));

        // OneWay sheets only follow the view model. TwoWay sheets also write a change to IsOpen
        // back into their property.
        MoreSheet.SetBinding(TouchBottomSheet.IsOpenProperty,
            new Binding(nameof(OrderEntryViewModel.IsNoteDialogOpen), BindingMode.OneWay));
        ManageModsLayer.SetBinding(VisualElement.IsVisibleProperty,
            new Binding(nameof(OrderEntryViewModel.ManageModsShown), BindingMode.OneWay));
        CustomizerSheet.SetBinding(TouchBottomSheet.IsOpenProperty,
            new Binding(nameof(OrderEntryViewModel.CustomizerVisible), BindingMode.TwoWay));
        OrderTypeSheet.SetBinding(TouchBottomSheet.IsOpenProperty,
            new Binding(nameof(OrderEntryViewModel.IsOrderTypeSheetOpen), BindingMode.OneWay));
        CourierTenderSheet.SetBinding(TouchBottomSheet.IsOpenProperty,
            new Binding(nameof(OrderEntryViewModel.CourierTenderPickerOpen), BindingMode.TwoWay));
        TableSheet.SetBinding(TouchBottomSheet.IsOpenProperty,
            new Binding(nameof(OrderEntryViewModel.IsTableSheetOpen), BindingMode.OneWay));
        CheckModSheet.SetBinding(TouchBottomSheet.IsOpenProperty,
            new Binding(nameof(OrderEntryViewModel.CheckModPickerOpen), BindingMode.TwoWay));
        DiscountSheet.SetBinding(TouchBottomSheet.IsOpenProperty,
            new Binding(nameof(OrderEntryViewModel.DiscountPickerOpen), BindingMode.TwoWay));
        ClientSheet.SetBinding(TouchBottomSheet.IsOpenProperty,
            new Binding(nameof(OrderEntryViewModel.ClientPickerOpen), BindingMode.TwoWay));
        MoreMenuHost.SetBinding(OverlaySheetHost.IsOpenProperty,
            new Binding(nameof(OrderEntryViewModel.MoreMenuOpen), BindingMode.TwoWay));
        // The host runs CloseMoreCommand when it is dismissed.
        MoreMenuHost.SetBinding(OverlaySheetHost.DismissCommandProperty,
            new Binding(nameof(OrderEntryViewModel.CloseMoreCommand)));
        ClientCard.SetBinding(OrderEntryAttachClientCard.CanAttachClientProperty,
            new Binding(nameof(OrderEntryViewModel.CanAttachClient)));
        ClientCard.SetBinding(OrderEntryAttachClientCard.HasClientProperty,
            new Binding(nameof(OrderEntryViewModel.HasClient)));
        ClientCard.SetBinding(OrderEntryAttachClientCard.TileValueProperty,
            new Binding(nameof(OrderEntryViewModel.ClientTileValue)));
        // HasClient drives the clear button, so it appears only while a client is attached.
        ClientCard.SetBinding(OrderEntryAttachClientCard.IsClearVisibleProperty,
            new Binding(nameof(OrderEntryViewModel.HasClient)));
        ClientCard.SetBinding(OrderEntryAttachClientCard.ScanCommandProperty,
            new Binding(nameof(OrderEntryViewModel.OpenClientPickerCommand)));
    }
}
