using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;

namespace DraneTro.Core.Ordering;

/// <summary>
/// Alcohol-category index over a menu's offer items and their modifiers, so
/// alcohol restrictions can evaluate order lines — the line itself or its
/// modifiers — that carry no category of their own.
/// </summary>
public sealed class AlcoholCategoryLookup
{
    private readonly Dictionary<Guid, AlcoholCategory> _items = new();
    private readonly Dictionary<Guid, AlcoholCategory> _modifiers = new();

    public static AlcoholCategoryLookup FromItems(IEnumerable<OfferItemDto> items)
    {
        var lookup = new AlcoholCategoryLookup();
        foreach (var item in items)
        {
            // Items without a category get no entry, so For returns null for them unless a
            // modifier adds one.
            if (item.AlcoholCategory is { } ac) lookup._items[item.Id] = ac;

            foreach (var m in (item.Modifiers ?? Array.Empty<ModifierDto>())
                     .Concat((item.ModifierGroups ?? Array.Empty<ModifierGroupDto>())
                             .SelectMany(g => g.Modifiers ?? Array.Empty<ModifierDto>())))
                if (m.AlcoholCategory is { } mac) lookup._modifiers[m.Id] = mac;
        }
        return lookup;
    }

    /// <summary>
    /// Strongest alcohol category attached to the line: its own item's
    /// category, raised by any attached modifiers' (an alcohol modifier on a
    /// non-alcohol item still makes the line alcohol).
    /// </summary>
    public AlcoholCategory? For(IOrderLine line)
    {
        // A modifier line's ItemId is looked up among modifiers, not items.
        AlcoholCategory? result = line.IsModifierLine
            ? (_modifiers.TryGetValue(line.ItemId, out var ac) ? ac : null)
            : (_items.TryGetValue(line.ItemId, out var item) ? (AlcoholCategory?)item : null);

        foreach (var m in line.OrderModifiers)
        {
            if (!_modifiers.TryGetValue(m.ModifierId, out var mac)) continue;
            // "Strongest" means the higher enum value. Any modifier category replaces a null
            // result.
            if (result == null || mac > result) result = mac;
        }

        return result;
    }
}
