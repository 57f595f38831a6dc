/*
 * Builds the data bindings for the order entry view's check modifier picker and its discount card
 * and coupon panel. Every factory returns a new binding with no source set, so each one resolves
 * against the binding context of whatever element it is applied to. Path names come from nameof on
 * the view model and row types, so renaming one of those members breaks the build instead of
 * silently breaking a binding.
 */
using Microsoft.Maui.Controls;
using DraneTro.Core.ViewModels;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.OrderEntry;

public partial class OrderEntryView : BaseShellView<OrderEntryHostViewModel>, IOrderEntryView
{
    // Check modifier picker

    internal static BindingBase CreateCheckModifierToggleBinding()
        => new Binding(nameof(CheckModifierRow.ToggleCommand));

    internal static BindingBase CreateCloseCheckModPickerBinding()
        => new Binding(nameof(OrderEntryViewModel.CloseCheckModPickerCommand));

    internal static BindingBase CreateConfirmCheckModPickerBinding()
        => new Binding(nameof(OrderEntryViewModel.ConfirmCheckModPickerCommand));

    // Discount card and coupon panel

    internal static BindingBase CreateHasDiscountCardsBinding()
        => new Binding(nameof(OrderEntryViewModel.HasDiscountCards));

    internal static BindingBase CreateCardSelectedBinding()
        => new Binding(nameof(OrderEntryViewModel.CardSelected));

    /// <summary>
    /// The same CardSelected path, but the caller supplies a converter that transforms the value
    /// before it reaches the target property.
    /// </summary>
    internal static BindingBase CreateCardSelectedBinding(IValueConverter converter)
        => new Binding(nameof(OrderEntryViewModel.CardSelected)) { Converter = converter };

    /// <summary>
    /// nameof returns only the last identifier, so this path is "Discount.CommittedCardName". It is
    /// read through the Discount property of the current binding context.
    /// </summary>
    internal static BindingBase CreateCommittedCardNameBinding()
        => new Binding($"{nameof(OrderEntryViewModel.Discount)}.{nameof(PaymentViewModel.CommittedCardName)}");

    internal static BindingBase CreateCommittedCardOwnerBinding()
        => new Binding($"{nameof(OrderEntryViewModel.Discount)}.{nameof(PaymentViewModel.CommittedCardOwner)}");

    internal static BindingBase CreateRemoveCardBinding()
        => new Binding(nameof(OrderEntryViewModel.RemoveCardCommand));

    /// <summary>
    /// The caller chooses the mode. TwoWay, for example, also writes typed search text back to
    /// Discount.CardSearchInput.
    /// </summary>
    internal static BindingBase CreateCardSearchInputBinding(BindingMode mode)
        => new Binding($"{nameof(OrderEntryViewModel.Discount)}.{nameof(PaymentViewModel.CardSearchInput)}") { Mode = mode };

    internal static BindingBase CreateSearchCardsBinding()
        => new Binding(nameof(OrderEntryViewModel.SearchCardsCommand));

    internal static BindingBase CreateCardNotFoundBinding()
        => new Binding(nameof(OrderEntryViewModel.CardNotFound));

    internal static BindingBase CreateCardResultsBinding()
        => new Binding(nameof(OrderEntryViewModel.CardResults));

    /// <summary>
    /// This path and the next two use DiscountCardRow member names. They suit elements whose
    /// binding context is a single card result row, not the order entry view model.
    /// </summary>
    internal static BindingBase CreateDiscountCardNameBinding()
        => new Binding(nameof(DiscountCardRow.Name));

    internal static BindingBase CreateDiscountCardOwnerBinding()
        => new Binding(nameof(DiscountCardRow.Owner));

    internal static BindingBase CreateDiscountCardSelectBinding()
        => new Binding(nameof(DiscountCardRow.SelectCommand));

    /// <summary>
    /// The mode is passed in, as with the card search input, so the coupon field can be bound
    /// either read-only or editable.
    /// </summary>
    internal static BindingBase CreateCouponInputBinding(BindingMode mode)
        => new Binding($"{nameof(OrderEntryViewModel.Discount)}.{nameof(PaymentViewModel.CouponInput)}") { Mode = mode };
}
