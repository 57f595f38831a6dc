using DraneTro.Api.Core;
using DraneTro.Contracts.Order;
using DraneTro.Core.Ordering;
namespace DraneTro.Core.ViewModels;

/// <summary>
/// Supporting types and the per-order query projections. Split out of
/// OrdersActiveViewModel: nothing here moves the page.
/// </summary>
public partial class OrdersActiveViewModel
{
    /// <summary>
    /// Result of starting the next course on a check — the same convention as
    /// the payment outcome: a null <see cref="StartedCourse"/> with no error is a
    /// no-op (not tagged, concurrently started, limit reached), a set
    /// <c>Result.ErrorMessage</c> is a failure, and a set <see cref="StartedCourse"/>
    /// means the course was started. <c>null</c> overall means the check can't be
    /// found in the current list or <see cref="CanStartNextCourse"/> is false.
    /// </summary>
    public sealed record CourseStartOutcome(
        ApiResult<OrderDto> Result,
        int? StartedCourse,
        bool AlreadyStarted = false,
        IReadOnlyList<string>? TicketNotPrinted = null);

    /// <summary>
    /// Message keys for fiscal outcomes. They must match the literals used in FiscalUncertain and
    /// PaymentNotConfirmed.
    /// </summary>
    public static class FiscalErrorKeys
    {
        public const string Uncertain = "orders.pay.fiscal.uncertain";
        public const string PrintedNotConfirmed = "orders.pay.fiscal.printedNotConfirmed";
    }

    /// <summary>
    /// The card is looked up in the current catalog, so it is null until the cards have loaded.
    /// </summary>
    public DiscountCardDto? CardForCheck(OrderDto check)
        => CommittedOrderCalculator.CardForOrder(check, AllCards);

    public decimal ItemCardDiscount(OrderItemDto item, DiscountCardDto? card)
        => CommittedOrderCalculator.ItemCardDiscountAmount(item, card);

    public decimal TotalCardDiscount(OrderDto check)
        => CommittedOrderCalculator.TotalCardDiscount(check, CardForCheck(check));

    public IEnumerable<(decimal Rate, decimal TaxAmount)> TaxGroups(OrderDto check)
        => TaxGroupsWith(check, Array.Empty<VoucherDto>());

    public decimal DisplayTotal(OrderDto check)
        => DisplayTotalWith(check, Array.Empty<VoucherDto>());

    public IEnumerable<(decimal Rate, decimal TaxAmount)> TaxGroupsWith(OrderDto check, IReadOnlyList<VoucherDto> dialogCoupons)
        => CommittedOrderCalculator.TaxGroupsNet(check, CardForCheck(check), check.IsTaxInclusive, true,
            i => ItemCouponDiscountWith(check, i, dialogCoupons));

    /// <summary>
    /// Item-level coupon amounts go in through the callback. Then the whole-order coupon discount
    /// is taken off the result.
    /// </summary>
    public decimal DisplayTotalWith(OrderDto check, IReadOnlyList<VoucherDto> dialogCoupons)
        => CommittedOrderCalculator.DisplayTotal(check, CardForCheck(check), _modules.IsTaxEnabled, check.IsTaxInclusive,
               i => ItemCouponDiscountWith(check, i, dialogCoupons))
           - CouponDiscountWith(check, dialogCoupons);

    /// <summary>
    /// With an opened order the coupon discount is added back, giving the total before coupons; the
    /// card discount is the one of the card chosen on the payment sheet, which PayAsync sends.
    /// Without one, the snapshot total is returned.
    /// </summary>
    public decimal PayingTotalWith(IReadOnlyList<VoucherDto> dialogCoupons, Guid? cardId)
        => PayingOrder is null
            ? PayingTotal
            : DisplayTotalWith(PayingOrder with { DiscountCardId = cardId }, dialogCoupons) + CouponDiscountWith(PayingOrder, dialogCoupons);

    private decimal CouponDiscountWith(OrderDto check, IReadOnlyList<VoucherDto> dialogCoupons)
    {
        var coupons = CouponsWith(check, dialogCoupons);
        if (coupons is not { Count: > 0 }) return 0m;
        // The coupon base is the gross from GrossFor, the same one the per-item map uses.
        return CouponDiscountCalculator.TotalDiscountForItems(check.Items, coupons, GrossFor(check));
    }

    // Once the server has applied coupons to the check, the dialog adds none of its own.
    private IReadOnlyList<VoucherDto> CouponsWith(OrderDto check, IReadOnlyList<VoucherDto> dialogCoupons)
        => check.AppliedVouchers is { Count: > 0 }
            ? Array.Empty<VoucherDto>()
            : OrderCouponView.Effective(PendingCoupons(check), dialogCoupons);

    private decimal ItemCouponDiscountWith(OrderDto check, OrderItemDto item, IReadOnlyList<VoucherDto> dialogCoupons)
    {
        if (item.IsModifierLine) return 0m;
        // With no dialog coupons this is the catalog amount, so both caches give one value for the
        // same item.
        if (dialogCoupons.Count == 0) return ItemCouponDiscount(check, item);

        var coupons = CouponsWith(check, dialogCoupons);
        if (coupons.Count == 0) return ItemCouponDiscount(check, item);

        // The key joins the check's catalog key with the coupon codes in order, so the same
        // coupons in another order give another key.
        var key = HashCode.Combine(CouponCacheKey(check), string.Join(',', coupons.Select(v => v.Code)));
        if (!_couponItemWithCache.TryGetValue(check.Id, out var cached) || cached.ListCode != key)
        {
            var byItem = CouponDiscountCalculator.ComputeForItems(check.Items, coupons, GrossFor(check)).Item2;
            // Trimmed before the add, so the cache can reach one over the limit before it is
            // emptied.
            Trim(_couponItemWithCache);
            cached = (key, byItem);
            _couponItemWithCache[check.Id] = cached;
        }
        return cached.ByOrderItemId.TryGetValue(item.Id, out var amount) ? amount : 0m;
    }

    private IReadOnlyDictionary<Guid, decimal> CouponItemMap(OrderDto check)
    {
        var key = CouponCacheKey(check);
        if (_couponItemCache.TryGetValue(check.Id, out var cached) && cached.ListCode == key)
            return cached.ByOrderItemId;

        var map = new Dictionary<Guid, decimal>();
        // Modifier lines never take a coupon discount. Zero amounts are not stored, and a missing
        // id reads as zero.
        foreach (var item in check.Items.Where(i => !i.IsModifierLine))
        {
            var discount = OrderCouponView.ItemDiscount(check, item, AllVouchers, GrossFor(check));
            if (discount != 0m)
                map[item.Id] = discount;
        }
        Trim(_couponItemCache);
        _couponItemCache[check.Id] = (key, map);
        return map;
    }

    private int CouponCacheKey(OrderDto check)
        => OrderCouponView.CacheKey(check, AllVouchers);

    private static void Trim<TValue>(Dictionary<Guid, TValue> cache)
    {
        // Past the limit the whole cache is emptied instead of one entry evicted; the next reads
        // then fill it again.
        if (cache.Count <= CouponCacheLimit) return;
        cache.Clear();
    }

    public async Task RefreshVouchersAsync()
    {
        var result = await _voucherService.GetAllAsync();
        if (result.IsSuccess && result.Data != null)
        {
            // A new catalog makes every cached per-item amount out of date, so both caches are
            // emptied. A failed fetch keeps the old catalog and caches.
            AllVouchers = result.Data;
            _couponItemCache.Clear();
            _couponItemWithCache.Clear();
        }
    }

    public IReadOnlyList<VoucherDto> PendingCoupons(OrderDto check)
        => OrderCouponView.Pending(check, AllVouchers);

    /// <summary>
    /// Coupons are worked out on the subtotal for tax-inclusive prices and on the total otherwise.
    /// </summary>
    private decimal GrossFor(OrderDto check)
        => check.IsTaxInclusive ? check.SubTotal : check.Total;

    public decimal PendingCouponDiscount(OrderDto check)
        => OrderCouponView.PendingDiscount(check, AllVouchers, GrossFor(check));

    public decimal ItemCouponDiscount(OrderDto check, OrderItemDto item)
    {
        if (item.IsModifierLine) return 0m;
        return CouponItemMap(check).TryGetValue(item.Id, out var amount) ? amount : 0m;
    }

    public IReadOnlyList<(string Name, decimal Amount)> CouponRows(OrderDto check)
        => OrderCouponView.SummaryRows(check, AllVouchers, GrossFor(check));

    public IReadOnlyList<(string Name, decimal Amount)> CouponRowsWith(OrderDto check, IReadOnlyList<VoucherDto> dialogCoupons)
    {
        // Coupons already applied on the server take precedence: the dialog's choice is then
        // ignored.
        if (dialogCoupons.Count == 0 || check.AppliedVouchers is { Count: > 0 })
            return CouponRows(check);

        return CouponDiscountCalculator
            .CouponBreakdownForItems(check.Items, CouponsWith(check, dialogCoupons), GrossFor(check))
            .Select(r => (string.IsNullOrWhiteSpace(r.Item1.Name) ? r.Item1.Code : r.Item1.Name, r.Item2))
            .ToList();
    }
}
