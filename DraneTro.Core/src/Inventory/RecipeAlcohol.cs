using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;

namespace DraneTro.Core.Inventory;

/// <summary>
/// What a recipe's ingredients add up to, as alcohol.
/// </summary>
/// <remarks>
/// Pure functions, no server involved.
/// </remarks>
public static class RecipeAlcohol
{
    /// <summary>
    /// Millilitres per unit, for every unit whose tree bottoms out in a millilitre.
    /// </summary>
    public static IReadOnlyDictionary<Guid, decimal> MillilitresPerUnit(IEnumerable<MeasurementUnitDto> units)
    {
        // Materialised once because the units are read twice.
        var all = units.ToList();
        var mlRoots = all.Where(UnitConverter.IsMillilitreRoot).Select(u => u.Id).ToHashSet();
        // Keeps the factor to the root unit as the millilitre count, which holds only because the
        // root is a millilitre; units in other trees are absent, so their lines add no volume.
        return all.Where(u => mlRoots.Contains(u.RootUnitId)).ToDictionary(u => u.Id, u => u.FactorToRoot);
    }

    /// <summary>
    /// The strength of a recipe, read off its lines.
    /// </summary>
    public static RecipeStrength? Strength(RecipeDto recipe, IReadOnlyDictionary<Guid, ProductDto> products, IReadOnlyDictionary<Guid, decimal> millilitresPerUnit)
    {
        return Strength(recipe.Lines.Select(l => (l.ProductId, l.UnitId, l.Quantity)), products, millilitresPerUnit);
    }

    /// <summary>
    /// The percentage of a recipe's ingredients that are alcohol.
    /// </summary>
    /// <returns>
    /// null when no ingredient carries an alcohol category.
    /// </returns>
    public static RecipeStrength? Strength(IEnumerable<(Guid ProductId, Guid UnitId, decimal Quantity)> lines, IReadOnlyDictionary<Guid, ProductDto> products, IReadOnlyDictionary<Guid, decimal> millilitresPerUnit)
    {
        var alcohol = 0m;
        var spirit = 0m;
        var missing = new List<string>();
        var categories = new List<AlcoholCategory>();
        foreach (var (productId, unitId, quantity) in lines)
        {
            products.TryGetValue(productId, out var product);
            decimal? millilitres = millilitresPerUnit.TryGetValue(unitId, out var perUnit) ? quantity * perUnit : null;
            if (millilitres is { } ml)
            {
                // Every line with a millilitre unit adds to the total volume, categorised or not,
                // so mixers dilute the strength. Lines in other units add nothing and, if
                // uncategorised, are not reported either.
                alcohol += ml;
            }

            if (product?.AlcoholCategory is not { } decided)
            {
                continue;
            }

            categories.Add(decided);

            if (millilitres is { } spiritMl && product.AlcoholPercent is { } productPercent)
            {
                // For example 40 ml at 40% plus 160 ml of juice gives 16 ml of alcohol in 200 ml,
                // so 8.0%.
                spirit += spiritMl * productPercent / 100;
            }
            else
            {
                missing.Add(product.Name);
            }
        }

        if (categories.Count == 0)
        {
            return null;
        }

        // A recipe with a categorised ingredient but a missing unit conversion or strength, or
        // with no measurable volume, gets no percentage; the names of the unconvertible
        // ingredients go back so staff can fill them in.
        if (missing.Count > 0 || alcohol <= 0)
        {
            return new RecipeStrength(null, alcohol, missing, null);
        }

        // Rounded to one decimal, halves away from zero, before choosing the category, so the
        // bucket follows the shown value.
        var percent = Math.Round(spirit / alcohol * 100, 1, MidpointRounding.AwayFromZero);
        // Any beer ingredient leaves the category undecided rather than bucketing by strength;
        // only when every categorised ingredient is non-alcoholic is the result NonAlcohol,
        // otherwise the computed percentage picks the bucket.
        AlcoholCategory? category = categories.Contains(AlcoholCategory.A)
            ? null
            : categories.All(c => c == AlcoholCategory.NonAlcoholic) ? AlcoholCategory.NonAlcoholic : AlcoholCategories.ForStrength(percent);
        return new RecipeStrength(percent, alcohol, Array.Empty<string>(), category);
    }

    /// <summary>
    /// An item's strength from its own recipe, or else the lowest and highest percentage
    /// among the recipes of its variants.
    /// </summary>
    public static (RecipeStrength? Strength, decimal? SortPrice, decimal? ReferencePrice) StrengthOfOfferItem(OfferItemDto item, IReadOnlyDictionary<(RecipeTargetType TargetType, Guid TargetId), RecipeDto> recipes, IReadOnlyDictionary<Guid, ProductDto> products, IReadOnlyDictionary<Guid, decimal> millilitresPerUnit)
    {
        var recipe = recipes.TryGetValue((RecipeTargetType.OfferItem, item.Id), out var own) ? own : null;
        if (recipe != null)
        {
            var solo = Strength(recipe, products, millilitresPerUnit);
            // With its own recipe, both prices are that recipe's percentage; variant recipes are
            // then ignored.
            return (solo, solo?.Percent, solo?.Percent);
        }

        var percents = (item.Variants ?? Array.Empty<OfferItemVariantDto>()).Select(v => recipes.TryGetValue((RecipeTargetType.OfferItemVariant, v.Id), out var recipe) ? Strength(recipe, products, millilitresPerUnit) : null).Where(s => s?.Percent is not null).Select(s => s!.Percent!.Value).ToList();
        // Variants without a recipe or a percentage are skipped; with none left the item has no
        // strength and no prices.
        return percents.Count == 0 ? (null, null, null) : (null, percents.Min(), percents.Max());
    }

    /// <summary>
    /// Every product's alcohol category — the bucket it lands in when a strength is computed.
    /// </summary>
    public static IReadOnlyDictionary<Guid, AlcoholCategory> CategoriesOf(IEnumerable<ProductDto> products)
    {
        return products.Where(p => p.AlcoholCategory.HasValue).ToDictionary(p => p.Id, p => p.AlcoholCategory!.Value);
    }

    /// <summary>
    /// The strongest category among some products — null when none of them has one.
    /// </summary>
    public static AlcoholCategory? Strongest(IEnumerable<Guid> productIds, IReadOnlyDictionary<Guid, AlcoholCategory> productCategories)
    {
        AlcoholCategory? strongest = null;
        foreach (var id in productIds)
        {
            // Relies on AlcoholCategory values being ordered so that a larger value is a stronger
            // category. Products without a category never win.
            if (productCategories.TryGetValue(id, out var category) && (strongest is null || category > strongest))
            {
                strongest = category;
            }
        }

        return strongest;
    }

    /// <summary>
    /// The recipes that make an item: its own, and one per variant that has one.
    /// </summary>
    public static IEnumerable<RecipeDto> RecipesOf(OfferItemDto item, IReadOnlyDictionary<(RecipeTargetType TargetType, Guid TargetId), RecipeDto> recipes)
    {
        if (recipes.TryGetValue((RecipeTargetType.OfferItem, item.Id), out var own))
        {
            yield return own;
        }

        foreach (var variant in item.Variants ?? Array.Empty<OfferItemVariantDto>())
        {
            if (recipes.TryGetValue((RecipeTargetType.OfferItemVariant, variant.Id), out var recipe))
            {
                yield return recipe;
            }
        }
    }

    /// <summary>
    /// An item's alcohol category: the strongest among the products its recipes use.
    /// </summary>
    public static AlcoholCategory? ForOfferItem(OfferItemDto item, IReadOnlyDictionary<(RecipeTargetType TargetType, Guid TargetId), RecipeDto> recipes, IReadOnlyDictionary<Guid, AlcoholCategory> productCategories)
    {
        // All recipes pool their lines, so one strong variant lifts the whole item's category.
        return Strongest(RecipesOf(item, recipes).SelectMany(r => r.Lines).Select(l => l.ProductId), productCategories);
    }

    /// <summary>
    /// A modifier's category, when its recipe says one.
    /// </summary>
    public static AlcoholCategory? ForModifier(Guid modifierId, IReadOnlyDictionary<(RecipeTargetType TargetType, Guid TargetId), RecipeDto> recipes, IReadOnlyDictionary<Guid, AlcoholCategory> productCategories)
    {
        return recipes.TryGetValue((RecipeTargetType.Modifier, modifierId), out var recipe) ? Strongest(recipe.Lines.Select(l => l.ProductId), productCategories) : null;
    }

    /// <summary>
    /// Where the recipe disagrees with what is stored — null when it agrees, the recipe's category
    /// when it has one, and null also when it has none, because that is not a disagreement either.
    /// </summary>
    public static AlcoholCategory? Disagreement(AlcoholCategory? current, AlcoholCategory? suggested)
    {
        // A recipe with no category never produces a mismatch, so a saved category is not flagged
        // merely because the recipe cannot decide one.
        return suggested is { } s && s != current ? s : null;
    }

    /// <summary>
    /// Every dish whose saved alcohol category disagrees with its recipe, optionally only those
    /// whose recipes use a given product.
    /// </summary>
    public static IReadOnlyList<DishAlcoholMismatch> Mismatches(IEnumerable<OfferItemDto> items, IEnumerable<ModifierDto> modifiers, IEnumerable<RecipeDto> recipes, IReadOnlyDictionary<Guid, AlcoholCategory> productCategories, Guid? usingProductId = null)
    {
        // Duplicate recipes for the same target keep only the first, so the lookup does not throw
        // on duplicates.
        var recipeOf = recipes.GroupBy(r => (r.TargetType, r.TargetId)).ToDictionary(g => g.Key, g => g.First());

        // With no product filter, every recipe counts as using it.
        bool Uses(IEnumerable<RecipeDto> rs) => usingProductId is not { } productId || rs.Any(r => r.Lines.Any(l => l.ProductId == productId));

        var mismatches = new List<DishAlcoholMismatch>();
        foreach (var item in items)
        {
            var recipe = RecipesOf(item, recipeOf).ToList();
            // Items with no recipe at all, own or variant, are never reported.
            if (recipe.Count == 0 || !Uses(recipe))
            {
                continue;
            }

            if (Disagreement(item.AlcoholCategory, ForOfferItem(item, recipeOf, productCategories)) is { } shift)
            {
                mismatches.Add(new DishAlcoholMismatch(RecipeTargetType.OfferItem, item.Id, item.Name, item.AlcoholCategory, shift));
            }
        }

        foreach (var modifier in modifiers)
        {
            if (recipeOf.TryGetValue((RecipeTargetType.Modifier, modifier.Id), out var recipe) && Uses([recipe]) && Disagreement(modifier.AlcoholCategory, ForModifier(modifier.Id, recipeOf, productCategories)) is { } shift)
            {
                mismatches.Add(new DishAlcoholMismatch(RecipeTargetType.Modifier, modifier.Id, modifier.Name, modifier.AlcoholCategory, shift));
            }
        }

        // Ordered by name across items and modifiers together, ignoring case in the current
        // culture.
        return mismatches.OrderBy(m => m.Name, StringComparer.CurrentCultureIgnoreCase).ToList();
    }
}
