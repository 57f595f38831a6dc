/*
 * Adds an order line's item and variant, note, kitchen and timing details, tax id, category name
 * and modifiers to IReceiptLine's members.
 */
namespace DraneTro.Core.Ordering;

public interface IOrderLine : IReceiptLine
{
    Guid ItemId { get; }
    string Name { get; }
    Guid? VariantId { get; }
    string? VariantName { get; }
    string? Note { get; }
    bool IsPostponed { get; }
    bool ExcludeFromKitchen { get; }
    DateTime? ReadyByTime { get; }
    Guid? TaxId { get; }
    string? CategoryName { get; }
    IReadOnlyList<IOrderLineModifier> OrderModifiers { get; }
}
