/*
 * Checks the till's money calculations as plain functions, with no server. ReceiptCalculator
 * covers receipt totals, VAT and set splits, CardDiscountCalculator covers card discounts and
 * CouponDiscountCalculator covers coupon discounts. Receipt lines are a local record implementing
 * IReceiptLine, and the coupon tests build order items and vouchers through helpers. Expected
 * amounts are written as the arithmetic that produces them.
 */
using DraneTro.Contracts.Order;
using DraneTro.Core.Ordering;

namespace DraneTro.Tests.Core;

/// <summary>The till's money rules: receipt totals and VAT, the discount card, and coupons.</summary>
public class ReceiptAndDiscountTests
{
    /// <summary>
    /// A line defaults to one unit at 23 % tax, as a flat non-modifier line with no components, so
    /// a test states only what it varies.
    /// </summary>
    sealed record Line(decimal Price, int Quantity = 1, decimal? TaxRate = 23m, bool IsModifierLine = false,
        bool IsPercent = false, decimal BasePrice = 0m, Guid? CategoryId = null, Guid? SubcategoryId = null,
        long Attributes = 0, bool IsDiscountableModifier = false) : IReceiptLine
    {
        public IReadOnlyList<OrderItemComponentSnapshot> Components { get; init; } = [];
    }

    static readonly Guid Drinks = Guid.NewGuid(), Beers = Guid.NewGuid(), Food = Guid.NewGuid();

    [Fact]
    public void Percent_modifier_takes_its_rate_of_the_flat_lines_and_the_locked_base()
    {
        var lines = new IReceiptLine[]
        {
            new Line(20m, 2),
            new Line(0m, 3, IsModifierLine: true, IsPercent: true, BasePrice: 10m),
        };

        // (10 locked + 40 new) × 10 % = 5, whatever the percent line's own quantity.
        Assert.Equal(45m, ReceiptCalculator.Subtotal(lines, lockedBaseForPercent: 10m));
        // The subtotal of 45 is the flat 2 × 20 = 40 plus that 5; the locked 10 serves only as a
        // base and isn't added.
        Assert.Equal(5m, ReceiptCalculator.ModifierLinePrice(lines[1], lines, 10m));
    }

    [Fact]
    public void Exclusive_tax_is_added_on_top_and_inclusive_tax_is_inside_the_price()
    {
        var lines = new IReceiptLine[] { new Line(100m, TaxRate: 23m), new Line(50m, TaxRate: 8m) };

        // Exclusive: 100 × 23 % = 23 and 50 × 8 % = 4 are added, 177 in all. Inclusive: the total
        // stays 150. The VAT inside 123 at 23 % is 123 × 23 / 123 = 23.
        Assert.Equal(150m + 23m + 4m, ReceiptCalculator.Total(lines, 0m, taxEnabled: true, taxInclusive: false));
        Assert.Equal(150m, ReceiptCalculator.Total(lines, 0m, taxEnabled: true, taxInclusive: true));
        Assert.Equal(23m, ReceiptCalculator.VatOf(123m, 23m, taxInclusive: true));
        // Tax groups come as (rate, tax) pairs, here in rising order of rate.
        Assert.Equal([(8m, 4m), (23m, 23m)], ReceiptCalculator.TaxGroups(lines, taxInclusive: false).ToList());
    }

    [Fact]
    public void A_set_splits_its_gross_over_the_rates_of_its_components_by_their_price()
    {
        var components = new[]
        {
            new OrderItemComponentSnapshot(Guid.NewGuid(), "Burger", 1, "Grill", 5, UnitPrice: 30m, TaxRate: 8m),
            new OrderItemComponentSnapshot(Guid.NewGuid(), "Beer", 1, "Bar", 0, UnitPrice: 10m, TaxRate: 23m),
            new OrderItemComponentSnapshot(Guid.NewGuid(), "Napkin", 1, "", 0, UnitPrice: 5m),
        };

        // The napkin has no rate and takes no share, so the weights are 30 and 10 out of 40: 80 ×
        // 30 / 40 = 60 at 8 % and 80 × 10 / 40 = 20 at 23 %. With water at 0 % added, the weights
        // total 50, giving 48 and 16.
        Assert.Equal([(8m, 60m), (23m, 20m)], ReceiptCalculator.SplitGrossByRate(80m, 23m, components).ToList());
        // A zero-rate part keeps its share of the gross out of the taxed groups.
        Assert.Equal([(8m, 48m), (23m, 16m)], ReceiptCalculator.SplitGrossByRate(80m, 23m, [.. components, new(Guid.NewGuid(), "Water", 1, "Bar", 0, UnitPrice: 10m, TaxRate: 0m)]).ToList());
        // A line with no rate adds no VAT.
        Assert.Empty(ReceiptCalculator.SplitGrossByRate(80m, null, null));
    }

    [Fact]
    public void Card_takes_the_most_specific_condition_and_modifiers_only_a_general_one()
    {
        var card = new DiscountCardDto(Guid.NewGuid(), "Regular", "A", "B", "", "", true,
        [
            new DiscountCardConditionDto(Guid.NewGuid(), null, null, 5m),
            new DiscountCardConditionDto(Guid.NewGuid(), Drinks, null, 10m),
            new DiscountCardConditionDto(Guid.NewGuid(), Drinks, Beers, 20m),
        ], DateTime.UtcNow);

        // Category with subcategory beats category alone, which beats the general condition: 20,
        // then 10, then 5 for Food, which has no condition of its own.
        Assert.Equal(20m, CardDiscountCalculator.LineDiscountPercent(new Line(10m, CategoryId: Drinks, SubcategoryId: Beers), card));
        Assert.Equal(10m, CardDiscountCalculator.LineDiscountPercent(new Line(10m, CategoryId: Drinks), card));
        Assert.Equal(5m, CardDiscountCalculator.LineDiscountPercent(new Line(10m, CategoryId: Food), card));
        // Flagged lines earn nothing; a modifier only the general rate, and only when discountable.
        Assert.Equal(0m, CardDiscountCalculator.LineDiscountPercent(new Line(10m, CategoryId: Drinks, Attributes: 256), card));
        Assert.Equal(5m, CardDiscountCalculator.LineDiscountPercent(new Line(2m, IsModifierLine: true, CategoryId: Drinks, IsDiscountableModifier: true), card));
        Assert.Equal(0m, CardDiscountCalculator.LineDiscountPercent(new Line(2m, IsModifierLine: true), card));
    }

    [Fact]
    public void Card_amount_is_rounded_to_cents_half_to_even_and_summed_over_the_lines()
    {
        var card = new DiscountCardDto(Guid.NewGuid(), "15", "A", "B", "", "", true,
            [new DiscountCardConditionDto(Guid.NewGuid(), null, null, 15m)], DateTime.UtcNow);
        var lines = new IReceiptLine[] { new Line(12.50m, 3), new Line(10m) };

        // 37.50 × 15 % = 5.625 → 5.62; 10 × 15 % = 1.50.
        Assert.Equal(5.62m, CardDiscountCalculator.LineDiscountAmount(lines[0], lines, card));
        // The sum of the two line amounts: 5.62 + 1.50.
        Assert.Equal(7.12m, CardDiscountCalculator.TotalDiscount(lines, card));
    }

    /// <summary>
    /// LineTotal is unit price × quantity. The offer item is random unless one is given, so only
    /// lines given the same one count as that product.
    /// </summary>
    static OrderItemDto Item(decimal unitPrice, int quantity, Guid? category = null, Guid? offerItem = null)
        => new(Guid.NewGuid(), offerItem ?? Guid.NewGuid(), "Item", unitPrice, null, quantity, unitPrice * quantity,
            null, null, OrderItemStatus.Pending, [], CategoryId: category);

    /// <summary>
    /// The code is the type name followed by the value, e.g. Percentage50.
    /// </summary>
    static VoucherDto Coupon(VoucherType type, decimal value, Guid? category = null, Guid? offerItem = null, int? maxPositions = null)
        => new(Guid.NewGuid(), type + value.ToString(), type.ToString(), null, type, value, offerItem, null, true, null, 0,
            null, DateTime.UtcNow, CategoryId: category, MaxPositionsPerCheck: maxPositions);

    [Fact]
    public void Coupon_claims_only_its_positions_and_a_later_coupon_on_a_claimed_line_is_skipped()
    {
        var beer = Item(10m, 3, Drinks);
        var soup = Item(20m, 1, Food);
        var items = new[] { beer, soup };
        var twoBeers = Coupon(VoucherType.Percentage, 50m, Drinks, maxPositions: 2);
        var allDrinks = Coupon(VoucherType.Percentage, 10m, Drinks);

        // The 50 passed is the order's gross: 3 × 10 + 20.
        var (total, byItem, byCoupon) = CouponDiscountCalculator.ComputeForItems(items, [twoBeers, allDrinks], 50m);

        // Half of two of the three beers; the soup is outside the category.
        Assert.Equal(10m, total);
        Assert.Equal(10m, byItem[beer.Id]);
        Assert.False(byItem.ContainsKey(soup.Id));
        // twoBeers claims two beers: 2 × 10 × 50 % = 10. allDrinks finds the beer line already
        // claimed and adds nothing, so only twoBeers is listed.
        Assert.Equal([(twoBeers, 10m)], byCoupon);
    }

    [Fact]
    public void Fixed_coupon_is_capped_at_what_is_left_and_its_cents_add_up_exactly()
    {
        var items = new[] { Item(10m, 1), Item(10m, 1), Item(10m, 1) };
        var ten = Coupon(VoucherType.Fixed, 10m);
        // 100 against a gross passed as 25, below the items' 30, is capped at 25.
        var hundred = Coupon(VoucherType.Fixed, 100m);

        // 10 over three equal lines is 3.333… each. Rounding gives 3.33 twice, and the leftover
        // cent goes to one line so the three add up to 10.00.
        var split = CouponDiscountCalculator.ComputeForItems(items, [ten], 30m).ByItem.Values.OrderBy(v => v).ToList();
        Assert.Equal([3.33m, 3.33m, 3.34m], split);
        // Never more than the order's gross.
        Assert.Equal(25m, CouponDiscountCalculator.TotalDiscountForItems(items, [hundred], 25m));
    }

    [Fact]
    public void Item_coupon_takes_its_fixed_value_once_per_line_and_never_more_than_the_line()
    {
        var pizza = Guid.NewGuid();
        var items = new[] { Item(8m, 1, offerItem: pizza), Item(30m, 2, offerItem: pizza), Item(5m, 1) };

        // ItemFixed 12 on the pizza lines gives 8 on the 8.00 line, capped at its price, and 12
        // once on the 2 × 30 line, not per unit. The 5.00 line isn't pizza.
        Assert.Equal(8m + 12m, CouponDiscountCalculator.TotalDiscountForItems(items, [Coupon(VoucherType.ItemFixed, 12m, offerItem: pizza)], 73m));
        // ItemFree takes whole pizza lines whatever its value: 8 + 60.
        Assert.Equal(8m + 60m, CouponDiscountCalculator.TotalDiscountForItems(items, [Coupon(VoucherType.ItemFree, 0m, offerItem: pizza)], 73m));
    }
}
