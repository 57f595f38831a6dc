/*
 * Code-behind for the order entry screen that moves keyboard focus between overlay pickers and the
 * text entries, and supplies binding factories over OrderEntryViewModel and CheckTabRow
 * properties. Three public focus methods share one helper. It opens a picker group's manual
 * selection layer and focuses its native picker. Barcode entry text is pushed into the view
 * model's SearchQuery, and pressing completion reuses the check mark handler. SwitchKeyboard does
 * nothing while any overlay picker is visible; otherwise it focuses the chosen entry and can mark
 * the last row and column as the current control.
 */
namespace DraneTro.Mobile.Views.Shell.OrderEntry;

using global::Microsoft.Maui.Controls.Xaml;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Mobile.Resources.Styles.Controls.Button;
using DraneTro.Mobile.Services;
using DraneTro.Core.Interfaces.Services;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Core.Enums;
using Views.WebPopup;
using System.Collections.ObjectModel;
using CommunityToolkit.Maui.Alerts;
using DraneTro.Mobile.Controls.Popup.BillEntryPopup;
using DraneTro.Mobile.Controls.Popup;
using DraneTro.Mobile.Views.Base;
using OrderEntryViewModel = DraneTro.Core.ViewModels.OrderEntry.OrderEntryViewModel;

[global::Microsoft.Maui.Controls.Xaml.XamlCompilation(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    /// <summary>
    /// Optional dependency, so it holds null when the constructor is called without a popup
    /// service.
    /// </summary>
    private readonly IPOSWebPopupService? webPopupService;
    private PerformanceScaleInitializer? performanceScaleInitializer;

    private string? _payType;
    private string? _tableNo;
    private string? _clientId;
    private string? _deliveryClientId;
    private string? _orderType;

    public OrderEntryView(
        OrderEntryHostViewModel viewModel,
        IMessageService messageService,
        IPOSWebPopupService? webPopupService = null) : base(viewModel, messageService)
    {
        InitializeComponent();
        ConfigureTouchInput(WindowsTouchPolicyTarget.WindowsTouchContentOnly);
        // Stored after InitializeComponent and the touch setup; this can be null because the
        // parameter defaults to null.
        this.webPopupService = webPopupService;
    }

    public void FocusOrderTypePicker() =>
        FocusPicker(OrderTypePickerGroup, OrderTypeManualPickerLayer, OrderTypeManualPicker);

    public void FocusMultiCheckPicker() =>
        FocusPicker(MultiCheckPickerGroup, MultiCheckManualPickerLayer, MultiCheckManualPicker);

    public void FocusTableControlPicker() =>
        FocusPicker(TableControlPickerGroup, TableControlManualPickerLayer, TableControlManualPicker);

    /// <summary>
    /// Shared by the three Focus methods: opens the group's choice for manual selection, then shows
    /// its picker layer and focuses the picker.
    /// </summary>
    private static void FocusPicker(
        LinearItemsGroup? group,
        Grid? layer,
        global::Microsoft.Maui.Controls.Picker? picker)
    {
        // Missing controls are tolerated: if any of the three is null the call silently does
        // nothing.
        if (group is null || layer is null || picker is null)
        {
            return;
        }

        // An already open choice is left alone, so a repeated focus request does not issue a
        // second Request or refocus the picker.
        if (group.IsChoiceOpen)
        {
            return;
        }

        // The null-conditional call means a group without a ChoiceController still gets its layer
        // shown and its picker focused.
        group.ChoiceController?.Request(selectManually: true);
        // The layer is made visible and able to receive input before picker.Focus() runs, so the
        // focused picker sits on a layer that accepts touches.
        layer.IsVisible = true;
        layer.InputTransparent = false;
        picker.Focus();
    }

    #region Keyboard

    private void BarcodeEntry_TextChanged(object? sender, TextChangedEventArgs e)
    {
        // Null text is ignored and SearchQuery keeps its previous value, but an empty string is
        // still forwarded and clears the query.
        if (e.NewTextValue is not null)
            ViewModel.SearchQuery = e.NewTextValue;
    }

    private void BarcodeEntry_Completed(object? sender, EventArgs e)
    {
        // Pressing Enter in the barcode entry acts like tapping the check mark button, but only
        // while that button is enabled; the entry is passed on as the sender.
        if (CheckMarkBtn.IsEnabled)
            CheckMarkBtn_Clicked(sender, e);
    }

    private void SwitchKeyboard(string id, bool isSuggestion = false)
    {
        // While the order type, table control or multi check overlay is showing, keyboard focus is
        // left with that overlay.
        if (ViewModel.IsOrderTypeVisible ||
            ViewModel.IsTableControlVisible ||
            ViewModel.IsMultiCheckVisible)
            return;

        // Example: with isSuggestion false and SearchButtonMode Ok the barcode entry is used; with
        // isSuggestion false and any other mode MainEntry is used; isSuggestion true always picks
        // the barcode entry.
        var entry = isSuggestion || ViewModel.SearchButtonMode == SearchButtonModeEnum.Ok ? BarcodeEntry : MainEntry;

        if (entry is not null)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                // Whitespace or empty id only places the cursor. It goes at the end of the text
                // when the app is in Scan input mode, otherwise false is passed.
                var atEnd = App.InputMode == InputModeEnum.Scan;
                FocusEntryWithCursor(entry, atEnd);
            }
            else
            {
                // The English layout is set before Focus, so the entry has that layout when it
                // gains focus.
                entry.WindowsKeyboardEnglish();
                entry.Focus();
                // Indexes point at the last row and last column: 3 rows and 5 columns give (2, 4);
                // an empty collection yields -1.
                var rowIndex = ViewModel.OrderRows.Count - 1;
                var colIndex = ViewModel.Columns.Count - 1;
                SetCurrentControl(id, rowIndex, colIndex, false);
            }
        }
    }

    #endregion

    protected override void PerformBackPress()
    {
        // FunKeyItemControl is handled before the base back navigation runs, and the
        // null-conditional skips it when the control is absent.
        FunKeyItemControl?.LodDispose();
        base.PerformBackPress();
    }
}

public partial class OrderEntryView
{
    /// <summary>
    /// Builds a TypedBinding whose getter always reports success (the true in the tuple). A null
    /// setter leaves the binding without a write path. The single handler entry returns the source
    /// itself with the given path, so changes to that property name on the source refresh the
    /// binding.
    /// </summary>
    private static global::Microsoft.Maui.Controls.Internals.TypedBinding<TSource, TValue> CreateTypedBinding<TSource, TValue>(
        Func<TSource, TValue> getter,
        Action<TSource, TValue>? setter,
        string path)
        where TSource : class
    {
        return new global::Microsoft.Maui.Controls.Internals.TypedBinding<TSource, TValue>(
            source => (getter(source), true),
            setter,
            new[] { new Tuple<Func<TSource, object>, string>(source => source, path) });
    }

    /// <summary>
    /// The factories follow one pattern: a getter, an optional setter and the property name used as
    /// the path. Those with a null setter only read from the view model.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase IsOrderTypeVisibleBinding(BindingExtension extension) =>
        CreateTypedBinding<OrderEntryViewModel, bool>(source => source.IsOrderTypeVisible, null, "IsOrderTypeVisible");

    internal static global::Microsoft.Maui.Controls.BindingBase IsTableControlVisibleBinding(BindingExtension extension) =>
        CreateTypedBinding<OrderEntryViewModel, bool>(source => source.IsTableControlVisible, null, "IsTableControlVisible");

    /// <summary>
    /// Has a setter, so changes made through the bound control are written back to
    /// OrderTypePickerOpen.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase OrderTypePickerOpenBinding(BindingExtension extension) =>
        CreateTypedBinding<OrderEntryViewModel, bool>(source => source.OrderTypePickerOpen, (source, value) => source.OrderTypePickerOpen = value, "OrderTypePickerOpen");

    internal static global::Microsoft.Maui.Controls.BindingBase SelectedOrderTypeLabelBinding(BindingExtension extension) =>
        CreateTypedBinding<OrderEntryViewModel, string>(source => source.SelectedOrderTypeLabel, null, "SelectedOrderTypeLabel");

    /// <summary>
    /// Same getter, setter and path as OrderTypePickerOpenBinding; each call creates its own
    /// binding instance.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase OrderTypePickerOpenSecondBinding(BindingExtension extension) =>
        CreateTypedBinding<OrderEntryViewModel, bool>(source => source.OrderTypePickerOpen, (source, value) => source.OrderTypePickerOpen = value, "OrderTypePickerOpen");

    internal static global::Microsoft.Maui.Controls.BindingBase OpenOrderTypePickerCommandBinding(BindingExtension extension) =>
        CreateTypedBinding<OrderEntryViewModel, IRelayCommand>(source => source.OpenOrderTypePickerCommand, null, "OpenOrderTypePickerCommand");

    internal static global::Microsoft.Maui.Controls.BindingBase IsDeliveryClientVisibleBinding(BindingExtension extension) =>
        CreateTypedBinding<OrderEntryViewModel, bool>(source => source.IsDeliveryClientVisible, null, "IsDeliveryClientVisible");

    internal static global::Microsoft.Maui.Controls.BindingBase ClientReadyBinding(BindingExtension extension) =>
        CreateTypedBinding<OrderEntryViewModel, bool>(source => source.ClientReady, null, "ClientReady");

    internal static global::Microsoft.Maui.Controls.BindingBase DeliveryClientLabelBinding(BindingExtension extension) =>
        CreateTypedBinding<OrderEntryViewModel, string>(source => source.DeliveryClientLabel, null, "DeliveryClientLabel");

    internal static global::Microsoft.Maui.Controls.BindingBase ClientReadySecondBinding(BindingExtension extension) =>
        CreateTypedBinding<OrderEntryViewModel, bool>(source => source.ClientReady, null, "ClientReady");

    internal static global::Microsoft.Maui.Controls.BindingBase DeliveryClientAddressBinding(BindingExtension extension) =>
        CreateTypedBinding<OrderEntryViewModel, string>(source => source.DeliveryClientAddress, null, "DeliveryClientAddress");

    internal static global::Microsoft.Maui.Controls.BindingBase ShowDeliveryClientAddressBinding(BindingExtension extension) =>
        CreateTypedBinding<OrderEntryViewModel, bool>(source => source.ShowDeliveryClientAddress, null, "ShowDeliveryClientAddress");

    internal static global::Microsoft.Maui.Controls.BindingBase OpenClientPickerCommandBinding(BindingExtension extension) =>
        CreateTypedBinding<OrderEntryViewModel, IRelayCommand>(source => source.OpenClientPickerCommand, null, "OpenClientPickerCommand");

    internal static global::Microsoft.Maui.Controls.BindingBase IsMultiCheckVisibleBinding(BindingExtension extension) =>
        CreateTypedBinding<OrderEntryViewModel, bool>(source => source.IsMultiCheckVisible, null, "IsMultiCheckVisible");

    /// <summary>
    /// Binds the Tabs collection; the tab factories below take CheckTabRow items as their source
    /// rather than the view model.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase TabsBinding(BindingExtension extension) =>
        CreateTypedBinding<OrderEntryViewModel, ObservableCollection<CheckTabRow>>(source => source.Tabs, null, "Tabs");

    /// <summary>
    /// IsActive and Name have setters and can be written back to the tab row; ActivateCommand and
    /// ShowRenameButton are read only.
    /// </summary>
    internal static global::Microsoft.Maui.Controls.BindingBase TabIsActiveBinding(BindingExtension extension) =>
        CreateTypedBinding<CheckTabRow, bool>(source => source.IsActive, (source, value) => source.IsActive = value, "IsActive");

    internal static global::Microsoft.Maui.Controls.BindingBase TabActivateCommandBinding(BindingExtension extension) =>
        CreateTypedBinding<CheckTabRow, IRelayCommand>(source => source.ActivateCommand, null, "ActivateCommand");

    internal static global::Microsoft.Maui.Controls.BindingBase TabNameBinding(BindingExtension extension) =>
        CreateTypedBinding<CheckTabRow, string>(source => source.Name, (source, value) => source.Name = value, "Name");

    internal static global::Microsoft.Maui.Controls.BindingBase TabIsActiveSecondBinding(BindingExtension extension) =>
        CreateTypedBinding<CheckTabRow, bool>(source => source.IsActive, (source, value) => source.IsActive = value, "IsActive");

    internal static global::Microsoft.Maui.Controls.BindingBase TabShowRenameButtonBinding(BindingExtension extension) =>
        CreateTypedBinding<CheckTabRow, bool>(source => source.ShowRenameButton, null, "ShowRenameButton");
}
