using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Contracts.Order;

namespace DraneTro.Core.Ordering;

/// <summary>
/// What may be tendered for a delivery in the courier's hands: cash, or a
/// charge when card or mobile money is enabled.
/// </summary>
public static class CourierTender
{
    /// <summary>
    /// Settlement choices offered per delivery, in the order they are asked.
    /// </summary>
    public static IReadOnlyList<OnlinePaymentChoice> Choices(
        IReadOnlyCollection<PaymentMethod> enabledMethods)
    {
        // The list order fixes the asking order: cash first, then charge.
        var methods = Core.ViewModels.PaymentViewModel.MethodsFor(enabledMethods);
        var choices = new List<OnlinePaymentChoice>(2);

        if (methods.Contains(PaymentMethod.Cash))
            choices.Add(OnlinePaymentChoice.Cash);

        // Card and mobile money share one charge choice, so there are at most two choices.
        if (methods.Contains(PaymentMethod.CreditCard) || methods.Contains(PaymentMethod.MobilePayment))
            choices.Add(OnlinePaymentChoice.Card);

        return choices;
    }

    /// <summary>
    /// What to offer first: the last choice when it is still offered,
    /// otherwise the first offered choice, or none when nothing is offered.
    /// </summary>
    public static OnlinePaymentChoice? Preselected(
        IReadOnlyList<OnlinePaymentChoice> choices,
        OnlinePaymentChoice? last)
        => last is { } previous && choices.Contains(previous)
            ? previous
            : choices.Count > 0 ? choices[0] : null;

    /// <summary>
    /// When there is a real choice to make.
    /// </summary>
    public static bool NeedsAsking(IReadOnlyList<OnlinePaymentChoice> choices)
        => choices.Count > 1;
}
