/*
 * One modifier on a line: id, name, price adjustment, flags.
 */
namespace DraneTro.Core.Ordering;

public interface IOrderLineModifier
{
    Guid ModifierId { get; }
    string Name { get; }
    decimal PriceAdjustment { get; }
    bool IsPercent { get; }
    bool ExcludeFromKitchen { get; }
}
