/*
 * Builds, in code, the part of the payment sheet that shows the error text, the fiscal receipt
 * confirmation buttons and the discount card panel, and forwards two tap handlers to the view
 * model. Every control here is bound by path to the view's binding context, so text, commands and
 * visibility follow properties such as Error, FiscalUncertain, DiscountOpen and CardSelected
 * instead of being set in this code. Localized texts come from Tr, which turns a key into a
 * binding. The card results list needs a CardRowTemplate entry in the view's Resources by the time
 * BuildStatusAndCardSection runs.
 */
using CommunityToolkit.Maui.Converters;
using DraneTro.Core.ViewModels;
using DraneTro.Mobile.Controls;
using DraneTro.Mobile.ViewModels.Payment;

namespace DraneTro.Mobile.Views.Payment;

public partial class PaymentSheetView : ContentView
{
    private void OnBackdropTap(object sender, EventArgs e)
    {
        // The null-conditional call makes a tap do nothing while ViewModel is null.
        ViewModel?.OnBackdropTap();
    }

    private void OnDiscountLabelTapped(object sender, Microsoft.Maui.Controls.TappedEventArgs e)
    {
        ViewModel?.TryOpenDiscountScan();
    }

    private View BuildStatusAndCardSection()
    {
        var errorLabel = new Label();
        // The label is hidden when Error is null or empty, so no blank row is left.
        errorLabel.SetBinding(Label.TextProperty, nameof(PaymentSheetViewModel.Error));
        errorLabel.SetBinding(IsVisibleProperty,
            new Binding(nameof(PaymentSheetViewModel.Error), converter: new IsStringNotNullOrEmptyConverter()));

        var printedButton = new Button();
        printedButton.SetBinding(Button.TextProperty, Tr("orders.pay.fiscal.printed"));
        printedButton.SetBinding(Button.CommandProperty, nameof(PaymentSheetViewModel.ConfirmReceiptPrintedCommand));

        var notPrintedButton = new Button();
        notPrintedButton.SetBinding(Button.TextProperty, Tr("orders.pay.fiscal.notPrinted"));
        notPrintedButton.SetBinding(Button.CommandProperty, nameof(PaymentSheetViewModel.ConfirmReceiptNotPrintedCommand));

        // Both receipt buttons show or hide together with FiscalUncertain.
        var fiscalPanel = new VerticalStackLayout { Children = { printedButton, notPrintedButton } };
        fiscalPanel.SetBinding(IsVisibleProperty, nameof(PaymentSheetViewModel.FiscalUncertain));

        var cancelDiscountButton = new Button();
        cancelDiscountButton.SetBinding(Button.TextProperty, Tr("common.cancel"));
        cancelDiscountButton.SetBinding(Button.CommandProperty, nameof(PaymentSheetViewModel.CancelDiscountCommand));

        var cardNameLabel = new Label();
        // These paths go through the Pay property of the binding context instead of a top-level
        // view model member.
        cardNameLabel.SetBinding(Label.TextProperty, "Pay.CommittedCardName");

        var cardOwnerLabel = new Label();
        cardOwnerLabel.SetBinding(Label.TextProperty, "Pay.CommittedCardOwner");

        var removeCardButton = new Button();
        removeCardButton.SetBinding(Button.TextProperty, Tr("orders.pay.card.remove"));
        removeCardButton.SetBinding(Button.CommandProperty, nameof(PaymentSheetViewModel.RemoveCardCommand));

        var selectedCardPanel = new VerticalStackLayout { Children = { cardNameLabel, cardOwnerLabel, removeCardButton } };
        selectedCardPanel.SetBinding(IsVisibleProperty, nameof(PaymentSheetViewModel.CardSelected));

        var cardSearchEntry = new Entry();
        cardSearchEntry.SetBinding(Entry.PlaceholderProperty, Tr("orders.pay.card.search"));
        // TwoWay writes the typed query back to Pay.CardSearchInput as the user types.
        cardSearchEntry.SetBinding(Entry.TextProperty, "Pay.CardSearchInput", BindingMode.TwoWay);
        // Pressing return runs the same command as the find button.
        cardSearchEntry.SetBinding(Entry.ReturnCommandProperty, nameof(PaymentSheetViewModel.SearchCardsCommand));

        var searchCardsButton = new Button();
        searchCardsButton.SetBinding(Button.TextProperty, Tr("orders.pay.card.find"));
        searchCardsButton.SetBinding(Button.CommandProperty, nameof(PaymentSheetViewModel.SearchCardsCommand));

        var cardNotFoundLabel = new Label();
        cardNotFoundLabel.SetBinding(Label.TextProperty, Tr("orders.pay.card.notFound"));
        cardNotFoundLabel.SetBinding(IsVisibleProperty, nameof(PaymentSheetViewModel.CardNotFound));

        var cardResults = new VerticalStackLayout();
        cardResults.SetBinding(BindableLayout.ItemsSourceProperty, nameof(PaymentSheetViewModel.CardResults));
        // The resource indexer throws if CardRowTemplate is missing, and the cast throws if that
        // entry is not a DataTemplate.
        BindableLayout.SetItemTemplate(cardResults, (DataTemplate)Resources["CardRowTemplate"]);
        cardResults.SetBinding(IsVisibleProperty, nameof(PaymentSheetViewModel.HasCardResults));

        var cardSearchPanel = new VerticalStackLayout { Children = { cardSearchEntry, searchCardsButton, cardNotFoundLabel, cardResults } };
        cardSearchPanel.SetBinding(IsVisibleProperty, nameof(PaymentSheetViewModel.CardSearchVisible));

        // Visibility nests: the search panel shows only when DiscountOpen, HasDiscountCards and
        // CardSearchVisible are all true.
        var discountCardsPanel = new VerticalStackLayout { Children = { selectedCardPanel, cardSearchPanel } };
        discountCardsPanel.SetBinding(IsVisibleProperty, nameof(PaymentSheetViewModel.HasDiscountCards));

        var discountPanel = new VerticalStackLayout { Children = { cancelDiscountButton, discountCardsPanel } };
        discountPanel.SetBinding(IsVisibleProperty, nameof(PaymentSheetViewModel.DiscountOpen));

        // Children stack top to bottom: the error, then fiscal buttons, then the discount panel.
        return new VerticalStackLayout { Children = { errorLabel, fiscalPanel, discountPanel } };
    }

    /// <summary>
    /// The extension is called outside XAML with a null service provider, and its result is used
    /// directly as a binding.
    /// </summary>
    private static BindingBase Tr(string key) => new DraneTro.Mobile.Localization.TrExtension { Key = key }.ProvideValue(null!);
}
