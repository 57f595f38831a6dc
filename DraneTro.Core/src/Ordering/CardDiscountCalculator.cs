using DraneTro.Contracts.Order;

namespace DraneTro.Core.Ordering;

/// <summary>
/// Discount a card grants across an order's receipt lines: more specific
/// conditions win, modifier lines only take general conditions, and flagged
/// lines earn none.
/// </summary>
public static class CardDiscountCalculator
{
    /// <summary>
    /// Discount percent the card grants a line, or 0 — resolved over all
    /// card conditions, most specific first: a subcategory condition, then a
    /// category condition, then a general one (no category, no subcategory).
    /// A modifier line only takes a general condition, and only when it is
    /// discountable; between equally specific matches the first condition in
    /// card order wins.
    /// </summary>
    public static decimal LineDiscountPercent(IReceiptLine line, DiscountCardDto? card)
    {
        if (card == null) return 0m;
        // Lines flagged with this attribute bit earn no card discount.
        if ((line.Attributes & 256L) != 0)
            return 0m;

        if (line.IsModifierLine)
        {
            // A non-discountable modifier line gets 0 even when the card has a general condition.
            if (!line.IsDiscountableModifier) return 0m;
            foreach (var c in card.Conditions)
            {
                // The first general condition in card order wins; category and subcategory
                // conditions never apply to modifier lines.
                if (c.CategoryId == null && c.SubcategoryId == null)
                    return c.DiscountPercent;
            }
            return 0m;
        }

        foreach (var c in card.Conditions)
        {
            // A subcategory match wins whatever the condition's CategoryId is.
            if (c.SubcategoryId != null && c.SubcategoryId == line.SubcategoryId)
                return c.DiscountPercent;
        }
        foreach (var c in card.Conditions)
        {
            // A condition that also names a subcategory never counts as a category-level match,
            // even when its category matches.
            if (c.CategoryId != null && c.CategoryId == line.CategoryId && c.SubcategoryId == null)
                return c.DiscountPercent;
        }
        foreach (var c in card.Conditions)
        {
            if (c.CategoryId == null && c.SubcategoryId == null)
                return c.DiscountPercent;
        }
        return 0m;
    }

    /// <summary>
    /// The discount amount the card grants a line — percent of the line's
    /// base (price × quantity for a plain line, the modifier line price for a
    /// modifier line), rounded to cents.
    /// <para><paramref name="lockedBaseForPercent"/> is passed on to
    /// <see cref="ReceiptCalculator.ModifierLinePrice"/> (0 = none).</para>
    /// </summary>
    public static decimal LineDiscountAmount(
        IReceiptLine line,
        IReadOnlyCollection<IReceiptLine> allLines,
        DiscountCardDto? card,
        decimal lockedBaseForPercent = 0m)
    {
        var percent = LineDiscountPercent(line, card);
        // Returning early on a zero percent skips computing the modifier line price.
        if (percent == 0m) return 0m;
        var baseAmount = line.IsModifierLine
            ? ReceiptCalculator.ModifierLinePrice(line, allLines, lockedBaseForPercent)
            : line.Price * (decimal)line.Quantity;
        // Example: 12.50 × 3 = 37.50, and 15% of that is 5.625, which rounds to 5.62 because
        // Math.Round sends midpoints to the even digit.
        return Math.Round(baseAmount * percent / 100m, 2);
    }

    /// <summary>
    /// Total discount the card grants across an order's receipt lines — the
    /// sum of the per-line <see cref="LineDiscountAmount"/>.
    /// </summary>
    public static decimal TotalDiscount(
        IReadOnlyCollection<IReceiptLine> lines,
        DiscountCardDto? card,
        decimal lockedBaseForPercent = 0m)
        => lines.Sum(l => LineDiscountAmount(l, lines, card, lockedBaseForPercent));
}
