using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Order;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.Services.Sync;

namespace DraneTro.Core.ViewModels;

/// <summary>
/// One calendar day's committed orders — a sub-group of the history list. Keyed on the
/// local calendar date so a day spanning the UTC day boundary still groups as one.
/// </summary>
public sealed record HistoryDateGroup(DateTime Date, IReadOnlyList<OrderDto> Orders);

public partial class OrdersHistoryViewModel : ObservableObject
{
    private readonly OrderService _orderService;
    private readonly DiscountCardCache _discountCards;
    private readonly VoucherService _voucherService;
    private readonly UserService _userService;
    private readonly OrganizationService _orgService;
    private readonly ModuleService _modules;
    private readonly IProfileService _profile;

    public const int PageSize = 10;

    // Server pagination state — _orders is the current page's items.
    private int _totalCount;

    [ObservableProperty]
    private string? _error;

    [ObservableProperty]
    private Guid? _selectedOrderId;

    public DateTime FilterFrom { get; set; } = new(DateTime.Today.Year, DateTime.Today.Month, 1);
    public DateTime FilterTo { get; set; } = DateTime.Today;

    /// <summary>
    /// Payment-method filter: which channels the list shows. Empty = every order (no chip active); each chip
    /// toggles one method in, and the server filters.
    /// </summary>
    public HashSet<PaymentMethod> PaymentFilter { get; } = new();

    /// <summary>
    /// Order-type filter. Empty = every type (no chip applied). Each chip
    /// toggles its type and the server filters, like the payment set.
    /// </summary>
    public HashSet<OrderType> TypeFilter { get; } = new();

    [ObservableProperty]
    private List<DiscountCardDto> _allCards = new();

    [ObservableProperty]
    private bool _isLoading = true;

    [ObservableProperty]
    private int _page = 1;

    /// Catalogue coupons, for resolving each history line's coupon discount
    /// (the order DTO carries no per-line coupon field).
    public List<VoucherDto> AllVouchers { get; private set; } = new();

    /// (item id → discount) per order's regular lines, memoised per order and recomputed when
    /// the order/coupon fingerprint changes; cleared whole once it grows past 64 orders.
    private readonly Dictionary<Guid, (int Fp, IReadOnlyDictionary<Guid, decimal> Items)> _couponItemCache = new();

    public OrdersHistoryViewModel(OrderService orderService, DiscountCardCache discountCards, UserService userService,
        OrganizationService orgService, ModuleService modules, IProfileService profile, VoucherService voucherService)
    {
        _voucherService = voucherService;
        _orderService = orderService;
        _discountCards = discountCards;
        _userService = userService;
        _orgService = orgService;
        _modules = modules;
        _profile = profile;
    }

    /// AllId = "Svi" (all orders); MyId = the signed-in user (the default); otherwise the
    /// colleague whose orders to list, picked via the creator chips.
    [ObservableProperty]
    private Guid _creatorFilterId = MyId;

    /// Users selectable as a filter — colleagues, excluding the signed-in user
    /// (their own orders are covered by "Moje"). The view builds one chip per entry.
    [ObservableProperty]
    private IReadOnlyList<UserDto> _staffUsers = Array.Empty<UserDto>();

    public static Guid AllId => CreatorFilter.AllId;
    public static Guid MyId => CreatorFilter.MyId;

    public bool IsLoggedIn => _profile.IsLoggedIn;

    public bool CanView => _profile.HasPermission(Permission.ViewOrders);

    /// Invoicing needs the invoicing module and the invoice permission.
    public bool CanIssueInvoices => _modules.IsInvoicingEnabled && _profile.HasPermission(Permission.IssueInvoices);

    /// Račun is offered on a non-invoiced (Cash) order that is not itself a return of another order.
    public bool CanInvoice(OrderDto order) =>
        CanIssueInvoices &&
        order.PaymentStatus == PaymentStatus.Paid &&
        order.OriginalOrderId == null;

    // Quantity already returned per ORIGINAL line this period, built from the return register:
    // lets the return modal show the REMAINING return qty per row (purchased − returned).
    private readonly Dictionary<Guid, int> _returnedByItem = new();

    /// Returned value (storno) per ORIGINAL order. Backs the row's storno chip.
    private readonly Dictionary<Guid, decimal> _returnedValueByOrder = new();

    /// Already-returned quantity for an original order item (0 if none), for the return modal.
    public int ReturnedQty(Guid itemId) => _returnedByItem.GetValueOrDefault(itemId);

    /// Whether an original order has any recorded return event (drives its inline storno chip).
    public bool OrderHasReturns(OrderDto o) => _returnedValueByOrder.ContainsKey(o.Id);

    /// Stornirani iznos original order-a (0 ako nema povrata) — chip-u.
    public decimal ReturnedValue(OrderDto o) => _returnedValueByOrder.GetValueOrDefault(o.Id);

    // Server pagination: the page is already filtered + paginated by the API, so
    // the list exposes the current page's items plus the total for the footer/pager.
    private List<OrderDto> _orders = new();
    public IReadOnlyList<OrderDto> FilteredOrders => _orders;
    public int TotalCount => _totalCount;

    /// Toggle one order-type chip — the same primitive as a method chip.
    public async Task ToggleOrderTypeAsync(OrderType type)
    {
        // Remove returns false when the type was absent, so one call toggles membership either
        // way.
        if (!TypeFilter.Remove(type))
            TypeFilter.Add(type);
        Page = 1;
        // HashSet raises no change notification of its own; this explicit notification is what
        // makes the chips re-render.
        OnPropertyChanged(nameof(TypeFilter));
        await LoadDataAsync();
    }

    /// Clear the order-type chips (show any order type).
    public async Task ClearTypeFilterAsync()
    {
        // Already empty: skip the reload so clearing an inactive filter costs no server round
        // trip.
        if (TypeFilter.Count == 0)
            return;
        TypeFilter.Clear();
        Page = 1;
        OnPropertyChanged(nameof(TypeFilter));
        await LoadDataAsync();
    }

    /// <summary>Toggle one payment-method chip on/off, then reload from page 1 (the server filters).</summary>
    public async Task TogglePaymentMethodAsync(PaymentMethod method)
    {
        if (!PaymentFilter.Remove(method))
            PaymentFilter.Add(method);
        Page = 1;
        OnPropertyChanged(nameof(PaymentFilter));
        await LoadDataAsync();
    }

    /// <summary>Clear the payment-method chips (show every channel), then reload.</summary>
    public async Task ClearPaymentFilterAsync()
    {
        if (PaymentFilter.Count == 0)
            return;
        PaymentFilter.Clear();
        Page = 1;
        OnPropertyChanged(nameof(PaymentFilter));
        await LoadDataAsync();
    }
    /// <summary>
    /// At least one page is always reported so the pager never shows "of 0"; e.g. 21 orders with
    /// PageSize 10 gives 3.
    /// </summary>
    public int TotalPages => Math.Max(1, (int)Math.Ceiling(_totalCount / (double)PageSize));
    public IReadOnlyList<OrderDto> PagedOrders => _orders;

    /// <summary>
    /// Committed orders grouped by calendar day, newest day first — the History list renders
    /// these sections. Derived from <see cref="PagedOrders"/>, grouped by the local day of each
    /// order's UTC creation time.
    /// </summary>
    public IReadOnlyList<HistoryDateGroup> PagedDateGroups =>
        PagedOrders.GroupBy(o => o.CreatedAt.ToLocalTime().Date)
            .OrderByDescending(g => g.Key)
            .Select(g => new HistoryDateGroup(g.Key, g.OrderByDescending(o => o.CreatedAt).ToList()))
            .ToList();

    public void ToggleOrder(Guid id)
        => SelectedOrderId = SelectedOrderId == id ? null : id;

    /// <summary>Navigate to one page of the list (Prethodna/Sljedeća/numbered).</summary>
    public async Task GoToPageAsync(int p)
    {
        // Same page: no reload and the selection is kept.
        if (p == Page) return;
        // The selected order belongs to the old page, so selection is dropped before loading a new
        // one.
        SelectedOrderId = null;
        Page = p;
        await LoadDataAsync();
    }

    /// <summary>Set the creator filter (Svi or a colleague's id), then reload from page 1.</summary>
    public async Task SelectCreatorAsync(Guid id)
    {
        // Re-tapping the active creator chip does nothing, keeping the page and selection.
        if (id == CreatorFilterId) return;
        CreatorFilterId = id;
        Page = 1;
        SelectedOrderId = null;
        await LoadDataAsync();
    }

    public DiscountCardDto? HistoryCardForOrder(OrderDto order)
        => CommittedOrderCalculator.CardForOrder(order, AllCards);

    public decimal HistoryItemCardDiscountAmount(OrderItemDto item, DiscountCardDto card)
        => CommittedOrderCalculator.ItemCardDiscountAmount(item, card);

    /// <summary>Total card discount for history panel (ukupno kartica popust).</summary>
    public decimal TotalHistoryCardDiscount(OrderDto order)
    {
        var card = HistoryCardForOrder(order);
        return CommittedOrderCalculator.TotalCardDiscount(order, card);
    }

    /// <summary>Net amount per tax rate, after card and coupon discounts.</summary>
    public IEnumerable<(decimal Net, decimal Rate)> HistoryTaxGroups(OrderDto order)
    {
        var card = HistoryCardForOrder(order);
        return CommittedOrderCalculator.TaxGroupsNet(order, card, order.IsTaxInclusive, false,
            i => HistoryItemCouponDiscount(order, i));
    }

    /// <summary>Amount due = persisted Total net of card + coupon discounts, depending on whether
    /// the tax module is enabled and the order is tax-inclusive.</summary>
    public decimal OrderDisplayTotal(OrderDto order)
    {
        var card = HistoryCardForOrder(order);
        return CommittedOrderCalculator.DisplayTotal(order, card, _modules.IsTaxEnabled, order.IsTaxInclusive,
            i => HistoryItemCouponDiscount(order, i));
    }

    /// Coupon discount per REGULAR committed line (modifier rows → 0), resolved against the
    /// catalogue coupons by the shared Core resolver; memoised per order until the order/coupon
    /// fingerprint changes.
    public decimal HistoryItemCouponDiscount(OrderDto order, OrderItemDto item)
    {
        // Modifier rows never carry a coupon share and are not cached.
        if (item.IsModifierLine)
            return 0m;
        // The fingerprint covers the order and the catalogue coupons, so a coupon list that
        // arrives after the first render (InitializeAsync sets AllVouchers late) yields a new key
        // and forces a recompute instead of serving a stale empty map.
        int fp = OrderCouponView.CacheKey(order, AllVouchers);
        if (!_couponItemCache.TryGetValue(order.Id, out var cached) || cached.Fp != fp)
        {
            // The coupon resolver is given the pre-tax base for tax-inclusive orders (SubTotal)
            // and the persisted Total otherwise; swapping these changes every proportional coupon
            // share.
            decimal btb = order.IsTaxInclusive ? order.SubTotal : order.Total;
            var map = new Dictionary<Guid, decimal>();
            foreach (var i in order.Items.Where(x => !x.IsModifierLine))
            {
                decimal d = OrderCouponView.ItemDiscount(order, i, AllVouchers, btb);
                // Zero discounts are not stored; lookups for absent ids fall back to 0 below, so
                // the map stays small without changing results.
                if (d != 0m)
                    map[i.Id] = d;
            }
            // Crude size bound: once more than 64 orders are memoised the whole cache is dropped
            // rather than evicting one entry, so the current page simply repopulates on its next
            // render.
            if (_couponItemCache.Count > 64)
                _couponItemCache.Clear();
            cached = (fp, map);
            _couponItemCache[order.Id] = cached;
        }
        // Lines with no entry (no coupon, or a zero result) read as 0.
        return cached.Items.TryGetValue(item.Id, out var v) ? v : 0m;
    }

    public async Task InitializeAsync()
    {
        await _modules.EnsureOrgLoadedAsync(_orgService);
        // Card pull skipped when the subscription has no discounts module.
        if (_modules.IsAllowedBySubscription("module.discounts"))
            LoadCardsAsync();
        var pending = LoadDataAsync();
        var vouchTask = _voucherService.GetAllAsync();
        // Staff selectable as a filter — colleagues only (≠ signed-in user).
        var usersTask = _userService.GetAllAsync();
        // Orders, coupons and staff are fetched concurrently; coupon discounts shown before
        // AllVouchers is set resolve against the empty list, and the changed fingerprint corrects
        // them afterwards.
        await Task.WhenAll(pending, vouchTask, usersTask);
        if (usersTask.Result is { IsSuccess: true, Data: not null })
            StaffUsers = CreatorFilter.SelectableStaff(usersTask.Result.Data, _profile.CurrentUser?.Id);
        if (vouchTask.Result is { IsSuccess: true, Data: not null } vr)
        {
            AllVouchers = vr.Data;
            RaiseListChanged();
        }
    }

    private async Task LoadCardsAsync()
    {
        try
        {
            var cards = await _discountCards.GetAsync();
            if (cards == null) return;
            AllCards = cards;
            // Re-render rows once cards land, so history receipts
            // apply the customer's card discount instead of staying undiscounted.
            OnPropertyChanged(String.Empty);
        }
        catch { /* local data is sufficient */ }
    }


    /// <summary>Load the current page: the API filters + paginates server-side.</summary>
    public async Task LoadDataAsync()
    {
        IsLoading = true;
        Error = null;

        var result = await _orderService.GetHistoryAsync(BuildQuery());
        if (result.IsSuccess && result.Data is { } page)
        {
            _orders = page.Items.ToList();
            _totalCount = page.TotalCount;
            // The server's page number is adopted, so if it clamps an out-of-range request the
            // pager follows it.
            Page = page.Page;
        }
        else
        {
            Error = result.ErrorMessage;
        }

        // Returns are reloaded even when the order query failed, so the storno chips and remaining
        // quantities never mix with a previous period's data.
        await LoadReturnsAsync();

        IsLoading = false;
        RaiseListChanged();
    }

    /// Server query for the current filters + page: the period's local day boundaries are
    /// converted to UTC. Od→Do inclusive via the +1-day exclusive upper bound.
    private OrderHistoryQuery BuildQuery()
    {
        // Filter dates are local calendar days; converting their midnights to UTC keeps the server
        // window aligned with what staff picked, including across daylight-saving shifts.
        DateTime? from = DateTime.SpecifyKind(FilterFrom.Date, DateTimeKind.Local).ToUniversalTime();
        // Exclusive upper bound at the next local midnight, so the whole "to" day is included:
        // FilterTo = 15th gives [from, 16th 00:00 local).
        DateTime? to = DateTime.SpecifyKind(FilterTo.Date.AddDays(1), DateTimeKind.Local).ToUniversalTime();
        // A chosen colleague's id is used as is; "Moje" pins the signed-in user;
        // "Svi" leaves CreatedBy null.
        var createdBy = CreatorFilterId == CreatorFilter.AllId
            ? (Guid?)null
            : CreatorFilterId == CreatorFilter.MyId
                ? _profile.CurrentUser?.Id
                : CreatorFilterId;
        return new OrderHistoryQuery(from, to, Page, PageSize, createdBy,
            PaymentMethods: PaymentFilter.ToList(), Types: TypeFilter.ToList());
    }

    /// <summary>
    /// Rebuilds the returned-quantity and returned-value maps from the return register,
    /// from the start of the viewed period. They drive the original rows' storno chips and
    /// the return modal's remaining quantities.
    /// </summary>
    private async Task LoadReturnsAsync()
    {
        // Both maps are cleared before the fetch; on failure they stay empty, meaning no chips and
        // full remaining quantities rather than stale values.
        _returnedByItem.Clear();
        _returnedValueByOrder.Clear();
        // Only the period's start is passed, so returns recorded after FilterTo are still counted
        // against originals from the period.
        var r = await _orderService.GetReturnsAsync(FilterFrom.Date);
        if (r is not { IsSuccess: true, Data: not null })
            return;
        foreach (var e in r.Data)
        {
            // Several return events can hit the same original line or order; quantities and values
            // are summed, not overwritten.
            _returnedByItem[e.OriginalOrderItemId] =
                _returnedByItem.GetValueOrDefault(e.OriginalOrderItemId) + e.Quantity;
            _returnedValueByOrder[e.OriginalOrderId] =
                _returnedValueByOrder.GetValueOrDefault(e.OriginalOrderId) + e.ReturnValue;
        }
    }

    /// <summary>Any filter change restarts at page 1, then re-queries the server.</summary>
    public async Task OnFilterChangedAsync()
    {
        Page = 1;
        SelectedOrderId = null;
        await LoadDataAsync();
    }

    /// <summary>Undo a Cancelled order, then refresh on success.</summary>
    public async Task<ApiResult<OrderDto>> RestoreAsync(Guid orderId)
    {
        var r = await _orderService.RestoreAsync(orderId);
        // The list is reloaded only on success; the caller gets the result either way to report a
        // failure.
        if (r.IsSuccess)
            await LoadDataAsync();
        return r;
    }

    /// <summary>Fires every notification the list derives from — filter change / page nav / refresh.</summary>
    private void RaiseListChanged()
    {
        OnPropertyChanged(nameof(FilteredOrders));
        OnPropertyChanged(nameof(TotalCount));
        OnPropertyChanged(nameof(TotalPages));
        OnPropertyChanged(nameof(PagedOrders));
        OnPropertyChanged(nameof(PagedDateGroups));
    }
}
