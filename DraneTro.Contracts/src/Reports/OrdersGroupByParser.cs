/*
 * Turns a text value into an OrdersGroupBy member, ignoring letter case, and falls back to
 * OrderType when the value is null or does not parse.
 */
namespace DraneTro.Contracts.Reports;

public static class OrdersGroupByParser
{
    public static OrdersGroupBy Parse(string? value) =>
        Enum.TryParse<OrdersGroupBy>(value, ignoreCase: true, out var result)
            ? result
            : OrdersGroupBy.OrderType;
}
