/*
 * Immutable value holding one modifier's id, name, price adjustment, percent flag and
 * kitchen-exclusion flag.
 */
namespace DraneTro.Core.Ordering;

public sealed record OrderDraftModifier(Guid ModifierId, string Name, decimal PriceAdjustment, bool IsPercent, bool ExcludeFromKitchen) : IOrderLineModifier;
