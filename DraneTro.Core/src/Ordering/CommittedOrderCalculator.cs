using DraneTro.Contracts.Order;

namespace DraneTro.Core.Ordering;

/// <summary>
/// 查帳 for committed orders: card discounts, voucher discounts, per-rate
/// tax groups and the displayed total, derived from the order's items.
/// </summary>
public static class CommittedOrderCalculator
{
    /// <summary>The order's tagged card when it is in the given list,
    /// else null.</summary>
    public static DiscountCardDto? CardForOrder(OrderDto order, IReadOnlyCollection<DiscountCardDto> allCards)
    {
        if (order.DiscountCardId is not { } id) return null;
        return allCards.FirstOrDefault(c => c.Id == id);
    }

    /// <summary>
    /// Card discount on one item: a subcategory condition wins over a
    /// category condition, which wins over a card-wide condition.
    /// </summary>
    public static decimal ItemCardDiscountAmount(OrderItemDto item, DiscountCardDto card)
    {
        if (card == null) return 0m;
        // Only the first matching condition at each level counts; discounts are never added
        // together. For example, 12.50 at 10 % gives 1.25.
        foreach (var cond in card.Conditions)
            if (cond.SubcategoryId.HasValue && cond.SubcategoryId == item.SubcategoryId)
                return Math.Round(item.TotalPrice * cond.DiscountPercent / 100m, 2);

        foreach (var cond in card.Conditions)
            if (cond.CategoryId.HasValue && cond.CategoryId == item.CategoryId && !cond.SubcategoryId.HasValue)
                return Math.Round(item.TotalPrice * cond.DiscountPercent / 100m, 2);

        foreach (var cond in card.Conditions)
            if (!cond.CategoryId.HasValue && !cond.SubcategoryId.HasValue)
                return Math.Round(item.TotalPrice * cond.DiscountPercent / 100m, 2);

        return 0m;
    }

    public static decimal TotalCardDiscount(OrderDto order, DiscountCardDto card)
    {
        if (card == null) return 0m;
        return order.Items
            .Where(i => !i.IsModifierLine)
            .Sum(i => ItemCardDiscountAmount(i, card));
    }

    /// <summary>
    /// Grouped tax rows from the non-modifier order items using the
    /// per-component VAT split — one row per rate.
    /// </summary>
    public static IEnumerable<(decimal TaxRate, decimal TaxAmount)> TaxGroups(
        IReadOnlyList<OrderItemDto> items, bool taxInclusive)
        => items
            .Where(i => !i.IsModifierLine)
            .SelectMany(i => ReceiptCalculator.SplitGrossByRate(i.TotalPrice, i.TaxRate, i.Components))
            .GroupBy(x => x.Rate)
            .OrderBy(g => g.Key)
            .Select(g => (g.Key, TaxAmount: Math.Round(g.Sum(x => ReceiptCalculator.VatOf(x.Gross, g.Key, taxInclusive)), 2)));

    /// <summary>
    /// Per-rate VAT groups after the line-level card discount and the
    /// optional extra per-item discount.
    /// </summary>
    public static IEnumerable<(decimal TaxRate, decimal TaxAmount)> TaxGroupsNet(
        OrderDto order, DiscountCardDto? card, bool taxInclusive, bool round = true,
        Func<OrderItemDto, decimal>? extraItemDiscount = null)
        => order.Items
            .Where(i => !i.IsModifierLine)
            .Select(i => (i.TaxRate,
                          i.Components,
                          Net: i.TotalPrice
                               - ItemCardDiscountAmount(i, card)
                               - (extraItemDiscount?.Invoke(i) ?? 0)))
            .SelectMany(x => ReceiptCalculator.SplitGrossByRate(x.Net, x.TaxRate, x.Components))
            .GroupBy(x => x.Rate)
            .OrderBy(g => g.Key)
            .Select(g =>
            {
                // Each component's VAT is summed before rounding, so rounding happens once per
                // rate rather than per item.
                var amount = g.Sum(x => ReceiptCalculator.VatOf(x.Gross, g.Key, taxInclusive));
                return (g.Key, TaxAmount: round ? Math.Round(amount, 2) : amount);
            });

    /// <summary>
    /// The amount the 查帳 total row shows. Without tax, or with inclusive
    /// tax, it is SubTotal minus the card and voucher discounts. With
    /// exclusive tax the net tax groups are added, unless the per-item
    /// voucher allocation does not match the vouchers' total — then the
    /// stored tax stands.
    /// </summary>
    public static decimal DisplayTotal(OrderDto order, DiscountCardDto? card,
        bool taxEnabled, bool taxInclusive, Func<OrderItemDto, decimal>? extraItemDiscount = null)
    {
        var cardDiscount = TotalCardDiscount(order, card);
        // A null voucher list is treated as no voucher discount.
        var voucherDiscount = order.AppliedVouchers?.Sum(v => v.DiscountAmount) ?? 0m;
        var fixedDiscount = cardDiscount + voucherDiscount;

        // With inclusive tax the VAT is already in SubTotal, so nothing is added.
        if (!taxEnabled || taxInclusive)
            return order.SubTotal - fixedDiscount;

        // Exclusive tax: the net tax groups apply only when the per-item
        // allocation accounts for the whole voucher discount.
        var allocated = extraItemDiscount == null
            ? 0m
            : order.Items.Where(i => !i.IsModifierLine).Sum(extraItemDiscount);
        // Allows a 0.01 difference, so cent rounding across items does not push the total back to
        // the stored order tax.
        var allocationMatches = voucherDiscount <= 0m || Math.Abs(allocated - voucherDiscount) <= 0.01m;
        if (!allocationMatches)
            return order.SubTotal + order.Tax - fixedDiscount;

        return order.SubTotal - fixedDiscount
               + TaxGroupsNet(order, card, taxInclusive, extraItemDiscount: extraItemDiscount).Sum(g => g.TaxAmount);
    }
}
