/*
 * The line as a receipt sees it: prices, quantity, tax rate, flags, components, attributes and
 * category ids; IOrderLine extends it.
 */
using DraneTro.Contracts.Order;

namespace DraneTro.Core.Ordering;

public interface IReceiptLine
{
    decimal Price { get; }
    int Quantity { get; }
    decimal? TaxRate { get; }
    bool IsModifierLine { get; }
    bool IsPercent { get; }
    decimal BasePrice { get; }
    IReadOnlyList<OrderItemComponentSnapshot> Components { get; }
    long Attributes { get; }
    Guid? CategoryId { get; }
    Guid? SubcategoryId { get; }
    bool IsDiscountableModifier { get; }
}
