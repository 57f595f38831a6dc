/*
 * Finds the id of the first active order in Paying status whose cashier is the given user.
 * FindAsync returns null when there is no user, the load fails or no data comes back.
 */
using DraneTro.Api.Services;
using DraneTro.Contracts.Order;

namespace DraneTro.Core.Ordering;

public static class PayingOrderLocator
{
    public static Guid? Find(IEnumerable<OrderDto> activeOrders, Guid userId) =>
        activeOrders.FirstOrDefault(o => o.PaymentStatus == PaymentStatus.Paying
            && o.CashierId == userId)?.Id;

    public static async Task<Guid?> FindAsync(OrderService orders, Guid? userId)
    {
        if (userId is null)
            return null;

        var all = await orders.GetActiveAsync();
        return all.IsSuccess && all.Data is { } data
            ? Find(data, userId.Value)
            : null;
    }
}
