namespace DraneTro.Contracts.Order;

/// <summary>
/// Filters for the order history. Empty collections imply "all".
/// </summary>
public record OrderHistoryQuery(
    DateTime? From = null,
    DateTime? To = null,
    int Page = 1,
    int PageSize = OrderHistoryQuery.DefaultPageSize,
    Guid? CashierId = null,
    IReadOnlyList<PaymentMethod>? PaymentMethods = null,
    IReadOnlyList<OrderType>? Types = null)
{
    /// <summary>
    /// Used when a caller omits PageSize. Page defaults to 1, and the record itself applies no
    /// bounds.
    /// </summary>
    public const int DefaultPageSize = 10;
    public const int MaxPageSize = 200;
}
