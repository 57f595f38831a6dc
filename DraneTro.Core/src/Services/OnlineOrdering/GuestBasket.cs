using DraneTro.Contracts.Public;

namespace DraneTro.Core.Services.OnlineOrdering;

///<summary>One stored line as it stands after being refitted to the live menu. Only emitted when everything about it still resolves.</summary>
public sealed record RestoredLine(PublicMenuItemDto Item, PublicMenuVariantDto? Variant, IReadOnlyList<PublicMenuModifierDto> Modifiers, int Quantity);

public sealed record BasketRestore(IReadOnlyList<RestoredLine> Lines, int Dropped) {
    public bool HasLines => Lines.Count > 0;
}

/**<summary>
Refits a stored basket onto a fresh menu snapshot. Pure and synchronous: all it needs is the menu
and the stored basket.

It refits rather than rechecks: every line is tested against the menu as the restaurant has it now
rather than against what it was priced at, so a guest never restores a line the menu no longer
offers.
</summary>*/
public static class GuestBasketRestorer {
    public static BasketRestore Restore(PublicMenuDto menu, StoredBasket stored) {
        // Duplicate item ids across categories keep the first occurrence, so ToDictionary never
        // throws on a repeated id.
        Dictionary<Guid, PublicMenuItemDto> byId = menu.Categories.SelectMany(c => c.Items)
            .Concat(menu.UncategorizedItems)
            .GroupBy(i => i.Id)
            .ToDictionary(g => g.Key, g => g.First());

        List<RestoredLine> restored = new();
        foreach (StoredLine? line in stored.Lines) {
            if (!byId.TryGetValue(line.OfferItemId, out PublicMenuItemDto? item)) continue;
            RestoredLine? fit = Fit(item, line);
            if (fit is not null) restored.Add(fit);
        }
        // Dropped counts every stored line that did not come back, whether its item vanished or
        // Fit rejected it; 5 stored lines with 3 restored gives 2.
        return new BasketRestore(restored, stored.Lines.Count - restored.Count);
    }

    /**<summary>Null when anything at all about the line no longer holds --- the strictness is the point.</summary>*/
    private static RestoredLine? Fit(PublicMenuItemDto item, StoredLine line) {
        if (!item.IsAvailable || !item.IsAvailableNow) return null;
        if (line.Quantity < 1) return null;

        PublicMenuVariantDto? variant = null;
        // An item with variants needs the stored variant to still exist; an item without variants
        // rejects a line that named one.
        if (item.Variants.Count > 0) {
            variant = item.Variants.FirstOrDefault(v => v.Id == line.VariantId);
            if (variant is null) return null;
        } else if (line.VariantId is not null) {
            return null;
        }

        // Modifiers listed both in a group and loosely on the item collapse to one entry per id,
        // first seen wins.
        Dictionary<Guid, PublicMenuModifierDto> offered = item.ModifierGroups.SelectMany(g => g.Modifiers)
            .Concat(item.Modifiers)
            .GroupBy(m => m.Id)
            .ToDictionary(g => g.Key, g => g.First());

        // Duplicate modifier ids in the stored line count once, so a repeated id cannot inflate a
        // group's picked count.
        List<Guid> chosen = line.ModifierIds.Distinct().ToList();
        if (chosen.Any(id => !offered.ContainsKey(id))) return null;

        foreach (PublicMenuModifierGroupDto group in item.ModifierGroups) {
            int picked = group.Modifiers.Count(m => chosen.Contains(m.Id));
            // An empty required group cannot be satisfied, so it is skipped rather than rejecting
            // every line.
            if (group.IsRequired && group.Modifiers.Count > 0 && picked < group.MinSelection) return null;
            if (group.MaxSelection is { } max && picked > max) return null;
        }

        return new RestoredLine(item, variant, chosen.Select(id => offered[id]).ToList(), line.Quantity);
    }
}
