/*
 * Narrows a list of orders to the selected payment methods and holds a fixed list of five methods.
 */
using DraneTro.Contracts.Order;

namespace DraneTro.Core.Ordering;

public static class PaymentMethodFilter
{
    public static readonly IReadOnlyList<PaymentMethod> All =
    [
        PaymentMethod.Cash,
        PaymentMethod.CreditCard,
        PaymentMethod.MobilePayment,
        PaymentMethod.Deferred,
        PaymentMethod.Voucher,
    ];

    /// <summary>
    /// An empty selection returns the same list instance; otherwise orders whose PaymentMethod is
    /// null are dropped.
    /// </summary>
    public static IReadOnlyList<OrderDto> Apply(
        IReadOnlyList<OrderDto> orders,
        IReadOnlyCollection<PaymentMethod> selected) =>
        selected.Count == 0
            ? orders
            : orders.Where(o => o.PaymentMethod is PaymentMethod m && selected.Contains(m)).ToList();
}
