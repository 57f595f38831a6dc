using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Printer;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.TMS;
using DraneTro.Core.Services.Sync;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.Services.Printing;
using DraneTro.Core.Services.Offline;
using DraneTro.Core.Services.OnlineOrdering;
using DraneTro.Core.Ordering;
using CommunityToolkit.Mvvm.ComponentModel;

namespace DraneTro.Core.ViewModels;

public partial class OrdersActiveViewModel : ObservableObject
{
    private const int CouponCacheLimit = 64;

    private readonly OrderService _orderService;
    private readonly ReceiptService _receiptService;
    private readonly TmsLayoutCache _tableLayout;
    private readonly DiscountCardCache _discountCards;
    private readonly VoucherService _voucherService;
    private readonly UserService _userService;
    private readonly OrganizationService _orgService;
    private readonly ModuleService _modules;
    private readonly IProfileService _profile;
    private readonly ILocalPrintService _localPrint;
    private readonly TerminalFiscalReceipts _fiscal;
    private readonly IOrderOutbox _outbox;
    private readonly OnlineOrderingAccess _onlineAccess;

    public OrdersActiveViewModel(
        OrderService orderService,
        ReceiptService receiptService,
        TmsLayoutCache tableLayout,
        DiscountCardCache discountCards,
        UserService userService,
        OrganizationService orgService,
        ModuleService modules,
        IProfileService profile,
        VoucherService voucherService,
        ILocalPrintService localPrint,
        OnlineOrderingAccess onlineAccess,
        IOrderOutbox? outbox = null)
    {
        _outbox = outbox ?? new NoOrderOutbox();
        _onlineAccess = onlineAccess;
        _localPrint = localPrint;
        // The fiscal-receipt helper is built here over the same local print service, so it is not
        // injected and cannot be swapped separately.
        _fiscal = new TerminalFiscalReceipts(localPrint);
        _voucherService = voucherService;
        _orderService = orderService;
        _receiptService = receiptService;
        _tableLayout = tableLayout;
        _discountCards = discountCards;
        _userService = userService;
        _orgService = orgService;
        _modules = modules;
        _profile = profile;
    }

    public static Guid AllId => CreatorFilter.AllId;
    public static Guid MyId => CreatorFilter.MyId;

    /// <summary>
    /// Server checks for the business day. The whole list is replaced only by a fetch that wins the
    /// ticket and splice checks in FetchOrdersAsync, or by a splice of one updated order.
    /// </summary>
    private List<OrderDto> _orders = [];
    // Terminal-queued drafts (waiter offline ticket). Overlaid on _orders so
    // every grouping/payment/room path works on them unchanged; a queued draft
    // cannot be paid (see CanPayCheck).
    private List<OrderDto> _queued = [];
    // ClientRequestId -> "Offline-3" for the chip; resolved once per outbox
    // read, not FindIndex-scanned over the whole queue per render.
    private Dictionary<Guid, string> _queuedNumbers = [];

    public bool IsQueued(Guid checkId) => _queuedNumbers.ContainsKey(checkId);
    public string? QueuedNumber(Guid checkId) =>
        _queuedNumbers.GetValueOrDefault(checkId);

    /// <summary>
    /// Server checks first, queued drafts after. With an empty queue the server list itself is
    /// returned, so no copy is made on each read.
    /// </summary>
    private IReadOnlyList<OrderDto> AllOrders =>
        _queued.Count == 0 ? _orders : [.. _orders, .. _queued];

    private async Task LoadQueuedAsync()
    {
        // With no outbox in use the queued list and chip numbers stay as they were.
        if (!_outbox.IsEnabled) return;
        try
        {
            var me = _profile.CurrentUser;
            // Drafts are shown in creation order, so the oldest offline ticket comes first within
            // the queue.
            var stored = QueuedOrderView.Showable(await _outbox.GetAllAsync(), _profile.OrganizationSlug)
                .OrderBy(o => o.CreatedAtUtc).ToList();
            // A draft is credited to the signed-in user when it names no taker or names this
            // user's staff id; otherwise it gets Guid.Empty, so the "mine" creator filter leaves
            // it out.
            _queued = stored.Select(o => QueuedOrderView.ToOrderDto(o,
                me != null && (o.TakenByStaffId == null || o.TakenByStaffId == me.StaffId) ? me.Id : Guid.Empty)).ToList();
            // ToDictionary throws on a repeated ClientRequestId; the catch below then keeps the
            // earlier queue and numbers.
            _queuedNumbers = stored.ToDictionary(o => o.ClientRequestId, o => o.LocalNumber);
        }
        catch { /* outbox unreadable: render server checks, retry next refresh */ }
    }

    // A queued ticket just reached the server: reconcile now and drop a
    // selection whose group is gone.
    public async Task RefreshQueuedAsync()
    {
        // The queue is re-read before the selection check, so a group that only held the sent
        // draft is cleared before the server list arrives.
        await LoadQueuedAsync();
        ClearMissingSelection();
        RaiseGroupsChanged();
        // Awaited last: the server copy of the sent ticket shows up only after this fetch, and
        // until then the check is missing from both lists.
        await RefreshQuietlyAsync();
    }

    public Guid PayingOrderId { get; private set; }
    public decimal PayingTotal { get; private set; }
    private OrderDto? PayingOrder { get; set; }

    // Items of the order opened for payment, captured by PreparePayAsync.
    public IReadOnlyList<OrderItemDto> PayingOrderItems { get; private set; } = Array.Empty<OrderItemDto>();

    // The order opened for payment, as captured by PreparePayAsync.
    public OrderDto? PayingOrderSnapshot => PayingOrder;

    // Null while the order is still loading (PreparePayAsync has not run yet).
    public OrderType? PayingOrderType => PayingOrder?.Type;

    /// <summary>
    /// Computed on each read from the current card catalog, so a card reload changes it without
    /// reopening the payment.
    /// </summary>
    public DiscountCardDto? PayingOrderCard =>
        PayingOrder is null ? null : CardForCheck(PayingOrder);

    // Pending coupons for the order currently opened in PaymentDetailsPage.
    public IReadOnlyList<VoucherDto> PayingOrderPendingCoupons =>
        PayingOrder is null ? Array.Empty<VoucherDto>() : PendingCoupons(PayingOrder);

    // Effective coupons for a dialog selection on the opened order.
    private IReadOnlyList<VoucherDto> EffectiveCoupons(IReadOnlyList<VoucherDto> dialogCoupons)
        => PayingOrder is null ? dialogCoupons : CouponsWith(PayingOrder, dialogCoupons);

    /// <summary>
    /// Holds a single entry: asking with another order or another coupon set overwrites it.
    /// </summary>
    private (int ListCode, decimal Amount)? _resolvedCouponDiscount;

    // Whole-order coupon discount for the dialog's selection. Cached as a pair
    // keyed by the order and the coupon codes, so repeated asks for the same
    // selection are not recomputed.
    public decimal ResolveCouponDiscount(IReadOnlyList<VoucherDto> coupons)
    {
        var effective = EffectiveCoupons(coupons);
        // The key covers the order id, its total, its item count and the coupon codes in order.
        // Changes to item prices that leave these four alike give the same key and return the
        // cached amount.
        var key = HashCode.Combine(PayingOrderId, PayingTotal, PayingOrderItems.Count,
            string.Join(',', effective.Select(v => v.Code)));
        if (_resolvedCouponDiscount is { } cached && cached.ListCode == key)
            return cached.Amount;
        // The discount is worked out against PayingTotal, which is the subtotal for tax-inclusive
        // orders and the total otherwise.
        var amount = CouponDiscountCalculator.TotalDiscountForItems(PayingOrderItems, effective, PayingTotal);
        _resolvedCouponDiscount = (key, amount);
        return amount;
    }

    // Effective coupon codes for the opened order; without an opened order
    // the dialog's own coupons are used.
    public IReadOnlyList<string> EffectiveCouponCodes(IReadOnlyList<VoucherDto> dialogCoupons)
        => PayingOrder is null
            ? dialogCoupons.Select(v => v.Code).ToList()
            : OrderCouponView.EffectiveCodes(PayingOrder, dialogCoupons);

    /// <summary>
    /// True only when the opened order was Unpaid when PreparePayAsync ran; it is refreshed after a
    /// split return.
    /// </summary>
    public bool PayingOrderIsPayingStatus { get; private set; }
    public OrderStatus PayingOrderStatus { get; private set; }
    /// <summary>
    /// An empty set means no filter on payment method; TypeFilter below follows the same rule.
    /// </summary>
    public HashSet<PaymentMethod> PaymentFilter { get; } = [];
    public HashSet<OrderType> TypeFilter { get; } = [];

    public bool IsLoggedIn => _profile.IsLoggedIn;
    public bool CanView => _profile.HasPermission(Permission.ViewOrders);
    public bool CanPay => _profile.HasPermission(Permission.ProcessPayment);
    /// <summary>
    /// Each permission is read again on every get, so a profile change takes effect at the next
    /// binding refresh.
    /// </summary>
    public bool CanRefund => _profile.HasPermission(Permission.RefundOrder);
    public bool CanCancel => _profile.HasPermission(Permission.CancelOrder);

    // A check still awaiting online acceptance is read-only here.
    public static bool IsReadOnlyCheck(OrderDto? check)
        => OrderOrigin.IsAwaitingOnlineAcceptance(check);

    // All gates in one place so every surface (button + keyboard) agrees.
    public bool CanPayCheck(OrderDto? check)
        => CanPay && check is not null && !IsReadOnlyCheck(check) && !IsPaidInOnlineQueue(check) && !IsQueued(check.Id);

    // A pre-paid online order is settled already; it is not offered a second payment.
    public bool IsPaidInOnlineQueue(OrderDto? check)
        => OrderOrigin.IsPaidInOnlineQueue(check);

    /// <summary>
    /// Decided by online-ordering access, not by a profile permission.
    /// </summary>
    public bool CanOpenOnlineQueue
        => _onlineAccess.CanAcceptOrders;

    /// <summary>
    /// Either update or create permission is enough to edit, change covers and start courses.
    /// </summary>
    public bool CanEditOrder
        => _profile.HasPermission(Permission.EditOrder) || _profile.HasPermission(Permission.CreateOrder);

    public bool IsExpanded(Guid checkId) => _expandedCheckIds.Contains(checkId);

    public void ToggleCheck(Guid checkId)
    {
        // Remove returns false when the id is not there, so one call both collapses and expands.
        if (!_expandedCheckIds.Remove(checkId)) _expandedCheckIds.Add(checkId);
        RaiseStateChanged();
    }

    /// <summary>
    /// Tapping the selected group again clears the selection.
    /// </summary>
    public void SelectAndToggleGroup(string key)
        => SelectedGroupKey = SelectedGroupKey == key ? null : key;

    public void ClearGroupSelection() => SelectedGroupKey = null;

    public void SelectCreator(Guid id)
    {
        // A new creator filter may hide the selected group, so the selection is dropped with it.
        CreatorFilterId = id;
        SelectedGroupKey = null;
    }

    /// <summary>
    /// Filters run in this order: creator, then payment method, then order type. Each is applied to
    /// server and queued checks alike.
    /// </summary>
    public IReadOnlyList<OrderDto> FilteredOrders =>
        OrderTypeFilter.Apply(
            PaymentMethodFilter.Apply(
                CreatorFilter.Apply(AllOrders, CreatorFilterId, _profile.CurrentUser?.Id),
                PaymentFilter),
            TypeFilter);

    public void ToggleOrderType(OrderType type)
    {
        // The same toggle through Remove as for expanded checks. The HashSet is changed in place,
        // so the name is raised by hand for bindings to see it.
        if (!TypeFilter.Remove(type)) TypeFilter.Add(type);
        OnPropertyChanged(nameof(TypeFilter));
        RaiseGroupsChanged();
    }

    public void ClearTypeFilter()
    {
        // An empty filter raises nothing, which spares a regrouping.
        if (TypeFilter.Count == 0) return;
        TypeFilter.Clear();
        OnPropertyChanged(nameof(TypeFilter));
        RaiseGroupsChanged();
    }

    public void TogglePaymentMethod(PaymentMethod method)
    {
        if (!PaymentFilter.Remove(method)) PaymentFilter.Add(method);
        OnPropertyChanged(nameof(PaymentFilter));
        RaiseGroupsChanged();
    }

    public void ClearPaymentFilter()
    {
        if (PaymentFilter.Count == 0) return;
        PaymentFilter.Clear();
        OnPropertyChanged(nameof(PaymentFilter));
        RaiseGroupsChanged();
    }

    // Checks grouped by table, then pager, else each on its own; groups with an
    // unpaid check come first, oldest first within that.
    public IReadOnlyList<ActiveOrderGroup> Groups =>
        FilteredOrders
            .GroupBy(o => o.TableId.HasValue
                ? $"t_{o.TableId}"
                : o.PagerNumber.HasValue ? $"p_{o.PagerNumber}" : o.Id.ToString())
            .Select(g =>
            {
                // Every check in a group shares the key, so the first check's table or pager
                // stands for the whole group.
                var first = g.First();
                var isTable = first.TableId.HasValue;
                var isPager = !isTable && first.PagerNumber.HasValue;
                // The floor name is added only once the floor map has loaded; until then the label
                // shows the table name alone.
                var floor = isTable && _tableFloorMap.TryGetValue(first.TableId!.Value, out var name) ? name : null;
                var label = isTable
                    ? first.TableName + (floor != null ? " · " + floor : "")
                    : isPager ? $"{first.PagerNumber}" : "";
                var kind = isTable ? OrderGroupLabelKind.Table
                    : isPager ? OrderGroupLabelKind.Pager
                    : OrderGroupLabelKind.None;
                // Inside a group, the newest check is listed first.
                return new ActiveOrderGroup(g.Key, label, kind,
                    g.OrderByDescending(o => o.CreatedAt).ToList());
            })
            .OrderByDescending(g => g.Checks.Any(c => c.PaymentStatus == PaymentStatus.Pending))
            .ThenByDescending(g => g.Checks.Min(c => c.CreatedAt))
            .ToList();

    [ObservableProperty]
    private string? _error;
    [ObservableProperty]
    private bool _isLoading = true;
    [ObservableProperty]
    private string? _selectedGroupKey;
    /// <summary>
    /// The screen opens on the signed-in user's own checks.
    /// </summary>
    [ObservableProperty]
    private Guid _creatorFilterId = MyId;
    [ObservableProperty]
    private IReadOnlyList<UserDto> _staffUsers = Array.Empty<UserDto>();
    // Discount-card catalog, loaded on open.
    [ObservableProperty]
    private List<DiscountCardDto> _allCards = [];

    // Active cards only, for the Card override dropdown in the payment dialog.
    [ObservableProperty]
    private List<DiscountCardDto> _activeCards = [];

    partial void OnCreatorFilterIdChanged(Guid value) => RaiseGroupsChanged();

    /// <summary>
    /// Per-item coupon amounts with the dialog's coupons applied, one entry per check. Kept apart
    /// from _couponItemCache so a dialog selection never replaces the amounts the list shows.
    /// </summary>
    private readonly Dictionary<Guid, (int ListCode, IReadOnlyDictionary<Guid, decimal> ByOrderItemId)> _couponItemWithCache = [];

    // Coupon catalog (codes + rules) for client-side discount rendering.
    public List<VoucherDto> AllVouchers { get; private set; } = [];
    /// <summary>
    /// Per-item coupon amounts from the catalog alone, keyed by check id. An entry is valid while
    /// its ListCode still matches CouponCacheKey.
    /// </summary>
    private readonly Dictionary<Guid, (int ListCode, IReadOnlyDictionary<Guid, decimal> ByOrderItemId)> _couponItemCache = [];
    // Checks expanded in the UI (ordered variants, modifiers, coupon rows).
    // Keyed by check Id so the state survives data reloads.
    private readonly HashSet<Guid> _expandedCheckIds = [];

    /// <summary>
    /// Orders whose next-course request is in flight; it hides the start button against a second
    /// tap.
    /// </summary>
    private readonly HashSet<Guid> _startingCourse = [];

    private Dictionary<Guid, string> _tableFloorMap = [];

    // The overpayment line added for an order: its order, its item id and the amount.
    private (Guid Order, Guid? Item, decimal Amount)? _overpayLine;

    // Bumped by every splice of a single updated order into _orders, so a read
    // that was in flight meanwhile does not overwrite the newer data.
    private int _spliceVersion;

    // Read tickets: only a read newer than the last applied one may replace _orders.
    private int _readTicket;
    private int _appliedTicket;
}
