using DraneTro.Api.Services;
using DraneTro.Contracts.Inventory;
using DraneTro.Core.Services.Modules;

namespace DraneTro.Core.Ordering;

/// <summary>
/// Stock warning at the till, asked of the server's availability check.
/// Warns, never blocks: a failed check reads as not-short.
/// </summary>
public class StockWarningService
{
    private readonly RecipeService _recipes;
    private readonly ModuleService _modules;

    public StockWarningService(RecipeService recipes, ModuleService modules)
    {
        _recipes = recipes;
        _modules = modules;
    }

    /// <summary>
    /// The shortfall rows of a prospective order's ingredients, or <c>null</c>
    /// when nothing is short or stock is off. Quantity-aware, variant-level,
    /// modifier-aware, offer-components resolved.
    /// </summary>
    public Task<IReadOnlyList<ProductShortfallDto>?> CheckAsync(IEnumerable<IOrderLine> lines)
        => CheckAsync(BuildBasket(lines));

    /// <summary>The same check over a basket already built at a pass boundary.</summary>
    public async Task<IReadOnlyList<ProductShortfallDto>?> CheckAsync(IReadOnlyList<AvailabilityCheckLine> basket)
    {
        // With inventory off there is no stock to check, so no server call is made and no warning
        // is shown.
        if (!_modules.IsInventoryEnabled) return null;

        var (ok, shortfalls) = await AskAsync(basket);
        // A failed ask and an empty shortfall list both come back as null, so callers only ever
        // see a non-empty list or nothing.
        return ok && shortfalls.Count > 0 ? shortfalls : null;
    }

    /// <summary>
    /// The shortfall rows a modification would <b>newly</b> cause: the
    /// ingredients the <paramref name="after"/> basket is short on beyond what
    /// the <paramref name="before"/> basket was already short on (matched per
    /// product, the deficit grows — and only the grown part counts, so a
    /// product that was already short every bit as much is not warned again).
    /// The order-modification guard's question is what changed: "does this
    /// edit newly stress the kitchen", not "was it already stressed before
    /// this edit". A check failure on either side yields nothing — never
    /// blocks, never guesses.
    /// </summary>
    public Task<IReadOnlyList<ProductShortfallDto>?> CheckAddedAsync(IReadOnlyList<AvailabilityCheckLine> before,
        IEnumerable<IOrderLine> after)
        => CheckAddedAsync(before, BuildBasket(after));

    /// <summary>The same exclusive check over baskets already built at a pass boundary.</summary>
    public async Task<IReadOnlyList<ProductShortfallDto>?> CheckAddedAsync(
        IReadOnlyList<AvailabilityCheckLine> before, IReadOnlyList<AvailabilityCheckLine> afterBasket)
    {
        if (!_modules.IsInventoryEnabled) return null;
        // An edit that leaves nothing to check cannot newly stress the kitchen, even if the before
        // basket was short.
        if (afterBasket.Count == 0) return null;

        // An empty before basket skips the server and counts as a successful check with nothing
        // short, so every after shortfall counts as new.
        var beforeTask = before.Count == 0
            ? Task.FromResult((true, (IReadOnlyList<ProductShortfallDto>)[]))
            : AskAsync(before);
        var afterTask = AskAsync(afterBasket);
        // Both asks run at the same time. The awaits below then only read results that have
        // already finished.
        await Task.WhenAll(beforeTask, afterTask);

        var (ok1, beforeShort) = await beforeTask;
        var (ok2, afterShort) = await afterTask;
        // If either side failed, the difference would be a guess, so nothing is warned.
        if (!ok1 || !ok2) return null;

        var grown = NewlyShort(beforeShort, afterShort);
        return grown.Count > 0 ? grown : null;
    }

    /// <summary>
    /// The pure exclusive subtraction — the after-deficit left after taking off
    /// what the before-side was already short by, per product (zero or negative
    /// leftover contributes no row).
    /// </summary>
    public static IReadOnlyList<ProductShortfallDto> NewlyShort(IReadOnlyList<ProductShortfallDto> before,
        IReadOnlyList<ProductShortfallDto> after)
    {
        // Before rows are summed per product, so a product that shows up in several rows is
        // subtracted once, by its total deficit.
        var beforeByProduct = before.GroupBy(s => s.ProductId)
            .ToDictionary(g => g.Key, g => g.Sum(s => s.Deficit));
        var grown = new List<ProductShortfallDto>();
        foreach (var shortfall in after)
        {
            // A product that was not short before subtracts zero, so its whole after deficit
            // counts.
            var preExisting = beforeByProduct.GetValueOrDefault(shortfall.ProductId);
            // Example: before short 2 kg and after short 5 kg gives a row of 3 kg. After short 2
            // kg or less gives no row.
            if (shortfall.Deficit > preExisting)
                grown.Add(shortfall with { Deficit = shortfall.Deficit - preExisting });
        }

        return grown;
    }

    /// <summary>
    /// The availability asking — the header→ingredient expansion lives on the
    /// server. A failed ask reads as nothing short (warn, never block).
    /// </summary>
    private async Task<(bool Ok, IReadOnlyList<ProductShortfallDto> Shortfalls)> AskAsync(
        IReadOnlyList<AvailabilityCheckLine> basket)
    {
        // An empty basket never reaches the server and reads as a successful check with nothing
        // short.
        if (basket.Count == 0) return (true, []);

        var result = await _recipes.CheckAvailabilityAsync(new AvailabilityCheckRequest(basket));
        // A server answer of sufficient gives an empty list even if shortfall rows came with it.
        return result is { IsSuccess: true, Data: { } check }
            ? (true, check.IsSufficient ? [] : check.Shortfalls)
            : (false, []);
    }

    /// <summary>The pure lines→basket mapping, no server IO — split for the tests.</summary>
    public static List<AvailabilityCheckLine> BuildBasket(IEnumerable<IOrderLine> lines)
    {
        var basket = new List<AvailabilityCheckLine>();
        foreach (var line in lines)
        {
            // Modifier lines are skipped because their modifiers ride on the parent line's
            // modifier list. Lines with no item or no positive quantity have nothing to look up.
            if (line.IsModifierLine || line.ItemId == Guid.Empty || line.Quantity <= 0) continue;
            basket.Add(new AvailabilityCheckLine(
                line.VariantId is not null ? RecipeTargetType.OfferItemVariant : RecipeTargetType.OfferItem,
                line.VariantId ?? line.ItemId,
                line.Quantity,
                line.OrderModifiers.Select(m => m.ModifierId).ToList(),
                line.Components?.Select(c => c.OfferItemId).ToList()));
        }

        return basket;
    }

    /// <summary>One compact line for a toast.</summary>
    public static string Summarize(IReadOnlyList<ProductShortfallDto> shortfalls)
        => string.Join(", ", shortfalls.Select(s => $"{s.ProductName} (−{s.Deficit:0.####} {s.UnitAbbreviation})"));
}
