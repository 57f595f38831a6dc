namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView
{
    /// <summary>
    /// The dialogs this view builds in code, under the template keys its hosts are filled from
    /// (the rest of the templates are in its XAML), and the order's selectors that its check panel places.
    /// </summary>
    private void AddCodeBuiltTemplates()
    {
        Resources["CustomizerTemplate"] = CreateCustomizerDialogTemplate();
        Resources["ManageModsTemplate"] = CreateManageModifiersDialogTemplate();
        Resources["OrderTypePickerTemplate"] = CreateOrderTypePickerTemplate();
        Resources["CourierTenderPickerTemplate"] = CreateCourierTenderPickerTemplate();
        Resources["CheckModPickerTemplate"] = CreateCheckModifierPickerTemplate();
        Resources["TablePickerTemplate"] = CreateTablePickerDialogTemplate();
        Resources["DiscountPickerTemplate"] = CreateDiscountPickerTemplate();
        Resources["ClientPickerTemplate"] = CreateClientPickerTemplate();
        Resources["OrderSelectorsTemplate"] = CreateOrderSelectorsTemplate();
    }
}
