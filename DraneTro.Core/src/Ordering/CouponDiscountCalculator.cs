/*
 * Computes coupon discounts for an order and splits each coupon's amount across the lines it
 * applies to. The public entry points turn order lines or order item DTOs into Row values,
 * skipping modifier lines, and pass them to Allocate. Allocate goes through the coupons in
 * collection order. For each coupon it uses AffectedRows to pick the matching rows, TakePositions
 * to apply the position limit, and RawShares to get unrounded amounts, then rounds them and
 * spreads them over the rows. A row used by one coupon blocks every later coupon that matches it,
 * so the order of the coupons changes the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DraneTro.Contracts.Order;

namespace DraneTro.Core.Ordering;

public static class CouponDiscountCalculator
{
    private readonly record struct Row(
        Guid ItemId,
        Guid? CategoryId,
        Guid? SubcategoryId,
        decimal Total,
        int Quantity);

    private readonly record struct Claim(int Index, decimal Basis);

    public sealed record Result(
        decimal Total,
        IReadOnlyDictionary<IOrderLine, decimal> ByLine,
        IReadOnlyList<(VoucherDto Coupon, decimal Amount)> ByCoupon)
    {
        /// <summary>
        /// Shared instance returned when there are no coupons or no lines, so the empty case
        /// allocates nothing.
        /// </summary>
        public static readonly Result Empty = new(
            0m,
            new Dictionary<IOrderLine, decimal>(),
            Array.Empty<(VoucherDto, decimal)>());

        /// <summary>
        /// Lines with no share, including modifier lines, give 0.
        /// </summary>
        public decimal For(IOrderLine line) =>
            ByLine.TryGetValue(line, out var v) ? v : 0m;
    }

    public static Result Compute(
        IReadOnlyCollection<IOrderLine> lines,
        IReadOnlyCollection<VoucherDto>? coupons,
        decimal grossAmount)
    {
        if (coupons is null || coupons.Count == 0 || lines.Count == 0)
            return Result.Empty;

        var original = lines.Where(l => !l.IsModifierLine).ToList();
        var (shares, claimed) = Allocate(original
            .Select(l => new Row(l.ItemId, l.CategoryId, l.SubcategoryId, l.Price * l.Quantity, l.Quantity))
            .ToList(),
            coupons, grossAmount);

        // Uses reference equality so that two line objects that compare equal by value still get
        // separate entries.
        var byLine = new Dictionary<IOrderLine, decimal>(ReferenceEqualityComparer.Instance);
        for (int i = 0; i < original.Count; i++)
            if (shares[i] != 0m)
                byLine[original[i]] = shares[i];

        return new Result(shares.Sum(), byLine, claimed);
    }

    public static decimal LineDiscountAmount(
        IOrderLine line,
        IReadOnlyCollection<IOrderLine> lines,
        IReadOnlyCollection<VoucherDto>? coupons,
        decimal grossAmount) =>
        Compute(lines, coupons, grossAmount).For(line);

    public static decimal TotalDiscount(
        IReadOnlyCollection<IOrderLine> lines,
        IReadOnlyCollection<VoucherDto>? coupons,
        decimal grossAmount) =>
        Compute(lines, coupons, grossAmount).Total;

    public static (decimal Total,
                   IReadOnlyDictionary<Guid, decimal> ByItem,
                   IReadOnlyList<(VoucherDto Coupon, decimal Amount)> ByCoupon) ComputeForItems(
        IReadOnlyList<OrderItemDto> items,
        IReadOnlyCollection<VoucherDto>? coupons,
        decimal grossAmount)
    {
        if (coupons is null || coupons.Count == 0 || items.Count == 0)
            return (0m, new Dictionary<Guid, decimal>(), Array.Empty<(VoucherDto, decimal)>());

        // Sorting by Id fixes the row order, which decides which items use up MaxPositionsPerCheck
        // first and which item receives the rounding remainder.
        var original = items.Where(i => !i.IsModifierLine).OrderBy(i => i.Id).ToList();
        var (shares, claimed) = Allocate(original
            .Select(i => new Row(i.OfferItemId, i.CategoryId, i.SubcategoryId, i.TotalPrice, i.Quantity))
            .ToList(),
            coupons, grossAmount);

        var byItem = new Dictionary<Guid, decimal>();
        for (int i = 0; i < original.Count; i++)
            if (shares[i] != 0m)
                byItem[original[i].Id] = shares[i];

        return (shares.Sum(), byItem, claimed);
    }

    public static IReadOnlyDictionary<Guid, decimal> AllocateAmountForItems(
        IReadOnlyList<OrderItemDto> items,
        VoucherDto voucher,
        decimal amount)
    {
        var result = new Dictionary<Guid, decimal>();
        // Zero or negative amounts give an empty map.
        if (amount <= 0m) return result;

        var original = items.Where(i => !i.IsModifierLine).OrderBy(i => i.Id).ToList();
        var rows = original
            .Select(i => new Row(i.OfferItemId, i.CategoryId, i.SubcategoryId, i.TotalPrice, i.Quantity))
            .ToList();

        var affected = AffectedRows(rows, voucher);
        var claims = TakePositions(rows, affected, voucher);
        var basisSum = claims.Sum(c => c.Basis);
        if (claims.Count == 0 || basisSum <= 0m) return result;

        decimal allocated = 0m;
        // Splits the amount in proportion to each claim's basis. Every claim except the last is
        // rounded to 2 places, and the last takes the remainder, so the shares add up to amount
        // exactly. For example, 10.00 over three equal bases gives 3.33, 3.33 and 3.34.
        for (int k = 0; k < claims.Count; k++)
        {
            var share = k < claims.Count - 1
                ? Math.Round(amount * claims[k].Basis / basisSum, 2)
                : amount - allocated;
            allocated += share;
            result[original[claims[k].Index].Id] = share;
        }
        return result;
    }

    public static IReadOnlyList<(VoucherDto Coupon, decimal Amount)> CouponBreakdownForItems(
        IReadOnlyList<OrderItemDto> items,
        IReadOnlyCollection<VoucherDto>? coupons,
        decimal grossAmount) =>
        ComputeForItems(items, coupons, grossAmount).ByCoupon;

    public static decimal TotalDiscountForItems(
        IReadOnlyList<OrderItemDto> items,
        IReadOnlyCollection<VoucherDto>? coupons,
        decimal grossAmount) =>
        ComputeForItems(items, coupons, grossAmount).Total;

    /// <summary>
    /// Walks the affected rows in order and uses up the voucher's position limit, which is
    /// unlimited when MaxPositionsPerCheck is null. A partially covered row gets a basis in
    /// proportion to its quantity. With a limit of 3 and rows of quantity 2 and 4 (total 40), the
    /// first row is fully claimed and the second claims 1, with basis 40 * 1 / 4 = 10.
    /// </summary>
    private static List<Claim> TakePositions(List<Row> rows, List<int> affected, VoucherDto v)
    {
        int maxPositions = v.MaxPositionsPerCheck ?? int.MaxValue;
        var claims = new List<Claim>();
        foreach (var idx in affected)
        {
            if (maxPositions <= 0) break;
            var row = rows[idx];
            var eligibleQty = Math.Min(row.Quantity, maxPositions);
            // Rows with zero or negative quantity are skipped and do not use up any of the limit.
            if (eligibleQty <= 0) continue;
            var eligibleTotal = eligibleQty >= row.Quantity || row.Quantity <= 0
                ? row.Total
                : row.Total * eligibleQty / row.Quantity;
            claims.Add(new Claim { Index = idx, Basis = eligibleTotal });
            maxPositions -= eligibleQty;
        }
        return claims;
    }

    private static (decimal[] Amounts, List<(VoucherDto, decimal)> Breakdown) Allocate(
        List<Row> rows,
        IReadOnlyCollection<VoucherDto> coupons,
        decimal grossAmount)
    {
        var amounts = new decimal[rows.Count];
        var claimed = new bool[rows.Count];
        var breakdown = new List<(VoucherDto Coupon, decimal Amount)>();
        decimal applied = 0m;

        // Coupons that match nothing, would share a row with an earlier coupon, or produce a zero
        // discount are skipped and left out of the breakdown.
        foreach (var coupon in coupons)
        {
            var affected = AffectedRows(rows, coupon);
            if (affected.Count == 0) continue;
            // Checks every affected row, not only those TakePositions would claim, so a coupon is
            // rejected even if the overlap lies beyond its position limit.
            if (affected.Any(i => claimed[i])) continue;

            var claims = TakePositions(rows, affected, coupon);
            if (claims.Count == 0) continue;

            // grossAmount minus what earlier coupons already applied limits only the Fixed type.
            var raw = RawShares(claims, coupon, grossAmount - applied);
            if (raw.Count == 0) continue;

            // Math.Round without a mode rounds midpoints to even.
            var discount = Math.Round(raw.Sum(), 2);
            if (discount <= 0m) continue;

            var rawSum = raw.Sum();
            decimal allocated = 0m;
            for (int k = 0; k < claims.Count; k++)
            {
                // Uses the same remainder-to-last scheme as AllocateAmountForItems, scaled by raw
                // share instead of basis, so the per-row shares always add up to the rounded
                // discount.
                var share = k < claims.Count - 1
                    ? Math.Round(discount * raw[k] / rawSum, 2)
                    : discount - allocated;
                allocated += share;
                amounts[claims[k].Index] += share;
            }

            applied += discount;
            breakdown.Add((coupon, discount));
            // Marks only the claimed rows. Rows that were affected but left out by the position
            // limit stay free for later coupons.
            foreach (var claim in claims) claimed[claim.Index] = true;
        }

        return (amounts, breakdown);
    }

    private static List<int> AffectedRows(List<Row> rows, VoucherDto v)
    {
        var indices = new List<int>();
        for (int i = 0; i < rows.Count; i++)
        {
            var r = rows[i];
            // A subcategory on the voucher takes precedence over its category. A Percentage or
            // Fixed voucher with neither matches every row. Item vouchers match on ItemId, and
            // unknown types match nothing.
            bool match = v.Type switch
            {
                VoucherType.Percentage or VoucherType.Fixed
                    => v.SubcategoryId is not null
                        ? r.SubcategoryId == v.SubcategoryId.Value
                        : (v.CategoryId is null || r.CategoryId == v.CategoryId.Value),
                VoucherType.ItemPercentage or VoucherType.ItemFixed or VoucherType.ItemFree
                    => v.OfferItemId is not null && r.ItemId == v.OfferItemId.Value,
                _ => false
            };
            if (match) indices.Add(i);
        }
        return indices;
    }

    private static List<decimal> RawShares(List<Claim> claims, VoucherDto v, decimal remaining)
    {
        var itemsTotal = claims.Sum(c => c.Basis);
        switch (v.Type)
        {
            case VoucherType.Percentage:
            case VoucherType.ItemPercentage:
                // Value is taken as a percent, so a basis of 40 with Value 15 gives 6.
                return claims.Select(c => c.Basis * v.Value / 100m).ToList();

            case VoucherType.ItemFree:
                return claims.Select(c => c.Basis).ToList();

            case VoucherType.ItemFixed:
                // Each claimed row is discounted by at most its own basis.
                return claims.Select(c => Math.Min(v.Value, c.Basis)).ToList();

            case VoucherType.Fixed:
            {
                // The fixed value is capped by the claimed total and by the amount still left,
                // then spread in proportion to basis. For example, Value 30 over bases 10 and 40
                // with 25 remaining gives a cap of 25, split as 5 and 20.
                var cap = Math.Min(v.Value, Math.Min(itemsTotal, remaining));
                if (cap <= 0m || itemsTotal <= 0m) return new List<decimal>();
                return claims.Select(c => cap * c.Basis / itemsTotal).ToList();
            }

            default:
                return new List<decimal>();
        }
    }
}
