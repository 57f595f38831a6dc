using DraneTro.Contracts.Order;

namespace DraneTro.Core.Ordering;

/// <summary>
/// The coupons of a committed check as the order lists show them. Coupons the server has applied
/// stand as applied, with their amounts spread over the lines they claim; otherwise the check's
/// pending codes are worked out against the coupon catalog.
/// </summary>
public static class OrderCouponView
{
    /// <summary>The catalog coupons the check's pending codes name, in the check's order.</summary>
    public static IReadOnlyList<VoucherDto> Pending(OrderDto check, IReadOnlyList<VoucherDto> catalog)
        => (check.PendingVoucherCodes ?? [])
            .Select(code => Find(catalog, code))
            .OfType<VoucherDto>()
            .DistinctBy(v => v.Code, StringComparer.OrdinalIgnoreCase)
            .ToList();

    /// <summary>The check's pending coupons with the ones chosen in the payment dialog added.</summary>
    public static IReadOnlyList<VoucherDto> Effective(IReadOnlyList<VoucherDto> pending, IReadOnlyList<VoucherDto> dialogCoupons)
        => pending.Concat(dialogCoupons).DistinctBy(v => v.Code, StringComparer.OrdinalIgnoreCase).ToList();

    /// <summary>The applied codes when the server has applied any; the pending and dialog codes otherwise.</summary>
    public static IReadOnlyList<string> EffectiveCodes(OrderDto check, IReadOnlyList<VoucherDto> dialogCoupons)
        => check.AppliedVouchers is { Count: > 0 } applied
            ? applied.Select(v => v.VoucherCode).ToList()
            : (check.PendingVoucherCodes ?? [])
                .Concat(dialogCoupons.Select(v => v.Code))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();

    /// <summary>The coupon discount on one line; none on a modifier line.</summary>
    public static decimal ItemDiscount(OrderDto check, OrderItemDto item, IReadOnlyList<VoucherDto> catalog, decimal grossAmount)
    {
        if (item.IsModifierLine) return 0m;
        if (check.AppliedVouchers is { Count: > 0 } applied)
        {
            // Each applied amount is spread over the lines its coupon claims. A coupon gone from
            // the catalog cannot be spread, so it shows on no line.
            var total = 0m;
            foreach (var voucher in applied)
            {
                if (Find(catalog, voucher.VoucherCode) is not { } coupon) continue;
                var shares = CouponDiscountCalculator.AllocateAmountForItems(check.Items, coupon, voucher.DiscountAmount);
                total += shares.TryGetValue(item.Id, out var share) ? share : 0m;
            }
            return total;
        }

        var pending = Pending(check, catalog);
        if (pending.Count == 0) return 0m;
        return CouponDiscountCalculator.ComputeForItems(check.Items, pending, grossAmount).ByItem
            .TryGetValue(item.Id, out var amount) ? amount : 0m;
    }

    /// <summary>What the pending coupons would take off; nothing once the server has applied coupons.</summary>
    public static decimal PendingDiscount(OrderDto check, IReadOnlyList<VoucherDto> catalog, decimal grossAmount)
        => check.AppliedVouchers is { Count: > 0 }
            ? 0m
            : CouponDiscountCalculator.TotalDiscountForItems(check.Items, Pending(check, catalog), grossAmount);

    /// <summary>One row per coupon: its name (its code when it has none) and the amount it takes off.</summary>
    public static IReadOnlyList<(string, decimal)> SummaryRows(OrderDto check, IReadOnlyList<VoucherDto> catalog, decimal grossAmount)
    {
        if (check.AppliedVouchers is { Count: > 0 } applied)
            return applied
                .Select(v => (Label(Find(catalog, v.VoucherCode), v.VoucherCode), v.DiscountAmount))
                .ToList();

        return CouponDiscountCalculator.CouponBreakdownForItems(check.Items, Pending(check, catalog), grossAmount)
            .Select(r => (Label(r.Coupon, r.Coupon.Code), r.Amount))
            .ToList();
    }

    /// <summary>
    /// Changes whenever anything the coupon amounts are worked out from changes: the check's lines,
    /// its applied and pending coupons, and the catalog.
    /// </summary>
    public static int CacheKey(OrderDto check, IReadOnlyList<VoucherDto> catalog)
    {
        var hash = new HashCode();
        hash.Add(check.Id);
        hash.Add(check.IsTaxInclusive);
        hash.Add(check.SubTotal);
        hash.Add(check.Total);
        foreach (var item in check.Items)
        {
            hash.Add(item.Id);
            hash.Add(item.TotalPrice);
            hash.Add(item.Quantity);
        }
        foreach (var voucher in check.AppliedVouchers ?? [])
        {
            hash.Add(voucher.VoucherCode, StringComparer.OrdinalIgnoreCase);
            hash.Add(voucher.DiscountAmount);
        }
        foreach (var code in check.PendingVoucherCodes ?? [])
            hash.Add(code, StringComparer.OrdinalIgnoreCase);
        foreach (var coupon in catalog)
            hash.Add(coupon);
        return hash.ToHashCode();
    }

    private static VoucherDto? Find(IReadOnlyList<VoucherDto> catalog, string code)
        => catalog.FirstOrDefault(v => string.Equals(v.Code, code, StringComparison.OrdinalIgnoreCase));

    private static string Label(VoucherDto? coupon, string code)
        => string.IsNullOrWhiteSpace(coupon?.Name) ? code : coupon.Name;
}
