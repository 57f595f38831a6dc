using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Contracts.Public;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.OnlineOrdering;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.OnlineOrdering;

public partial class OnlineOrdersViewModel : ObservableObject
{
    private readonly OnlineOrderService _api;
    private readonly SettingsService _settings;
    private readonly PublicMenuService _menu;
    private readonly IProfileService _profile;
    private readonly ModuleService _modules;
    private readonly OnlineOrderBadge _badge;
    private readonly PrinterService _printers;
    private readonly UserService _users;
    private readonly OnlineOrderingAccess _access;

    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty] private string? _error;
    [ObservableProperty] private string? _actionError;
    [ObservableProperty] private List<OnlineOrderDto> _orders = [];
    [ObservableProperty] private OnlineQueueTab _tab = OnlineQueueTab.New;
    [ObservableProperty] private bool _isPaused;
    [ObservableProperty] private bool _isTogglingPause;
    [ObservableProperty] private OnlineBusyDto? _busyMode;
    [ObservableProperty] private bool _isSettingBusy;
    [ObservableProperty] private int? _busyForMinutes;

    [ObservableProperty] private bool _showLaterOnly;

    /// <summary>Only one refresh in flight; the next is skipped while it runs.</summary>
    private bool _isRefreshing;
    private int _changes;

    /// <summary>Orders with an action in flight.</summary>
    private readonly HashSet<Guid> _busy = [];

    /// <summary>Lanes keep their own right-hand view — switching tabs doesn't lose it.</summary>
    private Dictionary<OnlineQueueTab, OnlineQueueView> _views = new();

    /// <summary>Cards whose detail is open. Survives refreshes, order by order.</summary>
    private readonly HashSet<Guid> _expanded = [];

    /// <summary>Rejected lines that already opened their card once.</summary>
    private readonly HashSet<Guid> _autoExpandedLines = [];

    /// <summary>The accept form, shown for the one order being accepted.</summary>
    [ObservableProperty] private OnlineOrderDto? _acceptTarget;

    public const int MinPrepMinutes = 1;
    public const int MaxPrepMinutes = 600;

    [ObservableProperty] private int _prepMinutes = 20;
    [ObservableProperty] private bool _isSubmitting;
    private int _defaultPrepMinutes = 20;
    private int? _lastChosenPrepMinutes;

    [ObservableProperty] private OnlineOrderDto? _rejectTarget;
    [ObservableProperty] private OnlineRejectReason _rejectReason = OnlineRejectReason.ItemUnavailable;
    [ObservableProperty] private string _rejectNote = string.Empty;

    [ObservableProperty] private OnlineOrderDto? _notCollectedTarget;
    [ObservableProperty] private OnlineNoShowRefund _notCollectedRefund = OnlineNoShowRefund.None;
    [ObservableProperty] private decimal? _partialRefundAmount;
    [ObservableProperty] private string _notCollectedNote = string.Empty;

    /// <summary>Whether a receipt printer is chosen in the settings.</summary>
    [ObservableProperty] private bool _receiptPrinterConfigured;

    /// <summary>Whether this organization has any printer at all. When it doesn't, the
    /// card says nothing about receipts; when it does but no receipt printer is chosen,
    /// nothing prints and the card warns so.</summary>
    [ObservableProperty] private bool _orgHasPrinters;

    /// <summary>Whether the receipt printer is an active fiscal device: the card then says
    /// the cash-register receipt prints instead, and hides the print button.</summary>
    [ObservableProperty] private bool _receiptPrinterIsFiscal = true;

    [ObservableProperty] private OnlineOrderDto? _collectTarget;

    [ObservableProperty] private OnlineOrderDto? _sendOutTarget;
    [ObservableProperty] private List<CourierDto> _couriers = [];
    [ObservableProperty] private Guid? _selectedCourierId;
    [ObservableProperty] private bool _isLoadingCouriers;

    [ObservableProperty] private OnlineOrderDto? _editTarget;
    [ObservableProperty] private List<EditLine> _editLines = [];
    [ObservableProperty] private List<EditAddition> _editAdditions = [];

    [ObservableProperty] private List<PublicMenuItemDto> _menuItems = [];
    [ObservableProperty] private bool _isLoadingMenu;
    [ObservableProperty] private string _menuSearch = string.Empty;

    private bool _chargesDeliveryFee = true;

    /// <summary>The planned order of the placed stops.</summary>
    private List<Guid> _routeOrder = [];

    public OnlineOrdersViewModel(
        OnlineOrderService orders,
        SettingsService settings,
        PublicMenuService menu,
        IProfileService profile,
        ModuleService modules,
        OnlineOrderBadge badge,
        PrinterService printers,
        UserService users,
        OnlineOrderingAccess access)
    {
        _access = access;
        _users = users;
        _api = orders;
        _settings = settings;
        _menu = menu;
        _profile = profile;
        _modules = modules;
        _badge = badge;
        _printers = printers;
    }

    public bool IsLoggedIn => _profile.IsLoggedIn;

    private OnlineOrderingAccess Access => _access;

    /// <summary>Status only — this screen feeds the bell badge, so a courier asks too.</summary>
    public bool CanView => Access.ReadsBadge;

    /// <summary>A courier is handed a finished order: the queue lanes before that are the
    /// kitchen's and the desk's, never the courier's.</summary>
    public bool IsCourierOnly => Access.IsCourierOnly;

    public bool CanPause => Access.CanAcceptOrders;

    /// <summary>A courier sees only the delivery lanes.</summary>
    public IReadOnlyList<OnlineQueueTab> Tabs => IsCourierOnly
        ? [OnlineQueueTab.InDelivery, OnlineQueueTab.Done]
        : [OnlineQueueTab.New, OnlineQueueTab.Preparing, OnlineQueueTab.Ready,
            OnlineQueueTab.InDelivery, OnlineQueueTab.Done];

    public ErrorCode ActionErrorCode { get; private set; } = ErrorCode.None;
    public ErrorCode ErrorCode { get; private set; } = ErrorCode.None;

    /// <summary>What the lane shows: all of „Preparing", or the orders planned for later within it.</summary>
    public List<OnlineOrderDto> VisibleOrders =>
        Tab == OnlineQueueTab.Preparing && ShowLaterOnly
            ? OrdersIn(Tab).Where(o => IsLater(o, DateTime.UtcNow)).ToList()
            : OrdersIn(Tab);

    public int CountOf(OnlineQueueTab tab) => OrdersIn(tab).Count;

    public bool IsBusy(Guid id) => _busy.Contains(id);

    /// <summary>When kitchen time begins — null unless the order is still waiting for it.</summary>
    public static DateTime? KitchenStartOf(OnlineOrderDto o, DateTime utcNow) =>
        OnlineOrderingRules.IsKitchenWaiting(o.KitchenStartAt, utcNow)
            ? o.KitchenStartAt
            : null;

    /// <summary>Planned for later: its kitchen time has not begun yet.</summary>
    public static bool IsLater(OnlineOrderDto o, DateTime utcNow) => KitchenStartOf(o, utcNow) is not null;

    /// <summary>Orders planned for later.</summary>
    public int LaterCount => Orders.Count(o => IsLater(o, DateTime.UtcNow));

    /// <summary>The filter control: shown where later orders can exist at all — the
    /// preparing lane — while turned on or off. A venue that never sells ahead keeps
    /// the lane exactly as before.</summary>
    public bool HasLaterFilter => Tab == OnlineQueueTab.Preparing && (LaterCount > 0 || ShowLaterOnly);

    /// <summary>The tab an order belongs to by its state.</summary>
    public static OnlineQueueTab LaneOf(OnlineOrderDto o) => o.State switch
    {
        OnlineOrderState.AwaitingAcceptance => OnlineQueueTab.New,
        OnlineOrderState.Accepted => OnlineQueueTab.Preparing,
        OnlineOrderState.Ready => OnlineQueueTab.Ready,
        OnlineOrderState.OutForDelivery => OnlineQueueTab.InDelivery,
        _ => OnlineQueueTab.Done,
    };

    private List<OnlineOrderDto> OrdersIn(OnlineQueueTab tab)
    {
        IEnumerable<OnlineOrderDto> lane = Orders.Where(o => LaneOf(o) == tab);

        // Finished lives on only while a refund that failed still waits to be retried.
        if (tab == OnlineQueueTab.Done)
            lane = lane.Where(HasFailedRefund);

        DateTime now = DateTime.UtcNow;

        // A card the station rejected something on goes to the top of its lane; the rest
        // sorts by what each lane waits on.
        IOrderedEnumerable<OnlineOrderDto> ordered = lane
            .OrderBy(o => !IsKitchenRejected(o) ? 1 : 0);

        // Sort keys per lane. New orders by accept deadline, missing deadlines last via MaxValue.
        // Preparing puts later orders after current ones, then the first known of kitchen start,
        // estimate, requested hour, creation. Done shows newest first.
        ordered = tab switch
        {
            OnlineQueueTab.New => ordered.ThenBy(o => o.AcceptBy ?? DateTime.MaxValue),
            OnlineQueueTab.Preparing => ordered
                .ThenBy(o => IsLater(o, now) ? 1 : 0)
                .ThenBy(o => KitchenStartOf(o, now) ?? o.EstimatedReadyAt ?? o.RequestedFor ?? o.CreatedAt),
            OnlineQueueTab.Ready => ordered.ThenBy(o => o.EstimatedReadyAt ?? o.RequestedFor ?? o.CreatedAt),
            OnlineQueueTab.InDelivery => ordered.ThenBy(o => o.OutForDeliveryAt ?? o.CreatedAt),

            _ => ordered.ThenByDescending(o => o.CreatedAt),
        };

        return ordered.ToList();
    }

    /// <summary>The station declined something on this order.</summary>
    public static bool IsKitchenRejected(OnlineOrderDto o) => OnlineOrderingRules.HasKitchenRejection(o);

    public static IReadOnlyList<OnlineOrderLineDto> RejectedLines(OnlineOrderDto o) =>
        o.Lines.Where(l => l.Status == OrderItemStatus.Rejected && !l.RejectionAcknowledged && !l.IsDeliveryFee).ToList();

    public static bool CanAcknowledgeRejection(OnlineOrderDto o) =>
        o.AllowedActions.Contains(OnlineOrderAction.AcknowledgeRejection);

    /// <summary>Whether the station has sent anything back on this lane — the tab's own marker.</summary>
    public bool TabHasKitchenRejection(OnlineQueueTab tab) => OrdersIn(tab).Any(IsKitchenRejected);

    /// <summary>The later of the rules' overdue minutes and, for an order that is ready or
    /// out for delivery, the whole minutes past its promise.</summary>
    public static int? OverdueMinutes(OnlineOrderDto o, DateTime utcNow)
    {
        // Takes the larger of the two lateness figures. Example: rules give 5, promise was 12:00,
        // now 12:07:40 → 7.67 minutes floored to 7 → 7.
        int? byRules = OnlineOrderingRules.OverdueMinutes(o, utcNow);
        int? pastPromise = null;

        if (o.State is OnlineOrderState.Ready or OnlineOrderState.OutForDelivery && PromiseOf(o) is { } promise)
        {
            // Both sides are forced to Utc so a value deserialized as Unspecified or Local does
            // not shift the difference by the zone offset.
            double late = (DateTime.SpecifyKind(utcNow, DateTimeKind.Utc) - DateTime.SpecifyKind(promise, DateTimeKind.Utc)).TotalMinutes;
            // Only a positive lateness counts; before the promise this stays null.
            if (late > 0) pastPromise = (int)Math.Floor(late);
        }

        return byRules is { } rules
            ? pastPromise is { } past ? Math.Max(rules, past) : rules
            : pastPromise;
    }

    /// <summary>The promise the customer is holding against the venue: the hour they asked
    /// for, or the estimate, plus the delivery time for a delivery.</summary>
    public static DateTime? PromiseOf(OnlineOrderDto o) => o.RequestedFor is { } requested
        ? requested
        : o.EstimatedReadyAt is { } estimated
            ? estimated.AddMinutes(o.Fulfillment == OnlineFulfillment.Delivery ? o.DeliveryMinutes ?? 0 : 0)
            : null;

    /// <summary>A card has something about a refund it must show.</summary>
    public static bool HasUnconfirmedRefund(OnlineOrderDto o, DateTime utcNow) =>
        o.Refunds.Any(r => OnlineOrderingRules.IsRefundUnconfirmed(r.Status, r.RequestedAt, utcNow));

    /// <summary>Marking ready asks for confirmation first.</summary>
    public static bool NeedsReadyConfirmation(OnlineOrderDto o, OnlineOrderAction action) =>
        action is OnlineOrderAction.MarkReady;

    /// <summary>Goes through confirmation: it is not a button to be hit by accident.</summary>
    public static bool IsDangerAction(OnlineOrderAction action) => action
        is OnlineOrderAction.Reject
        or OnlineOrderAction.NoShow
        or OnlineOrderAction.DeliveryFailed;

    /// <summary>The card's buttons. Acknowledging a rejection has its own control, and
    /// cancelling only shows once the order is out for delivery.</summary>
    public static IReadOnlyList<OnlineOrderAction> CardActions(OnlineOrderDto o) => o.AllowedActions
        .Where(a => a != OnlineOrderAction.AcknowledgeRejection)
        .Where(a => a != OnlineOrderAction.DeliveryFailed || o.State == OnlineOrderState.OutForDelivery)
        .ToList();

    /// <summary>Every lane but Done can switch its view.</summary>
    public static bool HasViewSwitch(OnlineQueueTab tab) => tab != OnlineQueueTab.Done;

    public OnlineQueueView ViewOf(OnlineQueueTab tab)
    {
        // Lanes never switched default to cards.
        OnlineQueueView view = _views.GetValueOrDefault(tab, OnlineQueueView.Cards);

        // A map with no route to show falls back to cards.
        return view == OnlineQueueView.Map && !HasRouteMap(tab) ? OnlineQueueView.Cards : view;
    }

    public OnlineQueueView CurrentView => ViewOf(Tab);

    public async Task SetViewAsync(OnlineQueueTab tab, OnlineQueueView view)
    {
        // Done has no switch, and choosing the view already shown does not save again.
        if (!HasViewSwitch(tab) || ViewOf(tab) == view) return;
        if (view == OnlineQueueView.Map && !HasRouteMap(tab)) return;

        // Stored and notified before the save, so the screen switches without waiting for the
        // server.
        _views[tab] = view;
        OnPropertyChanged(nameof(CurrentView));
        await _modules.SaveOnlineQueueViewsAsync(_settings, OnlineQueueViews.Serialize(_views));
    }

    public bool IsExpanded(Guid orderId) => _expanded.Contains(orderId);

    public void ToggleExpanded(Guid orderId)
    {
        // Remove returns false when absent, so one call flips the state.
        if (!_expanded.Remove(orderId)) _expanded.Add(orderId);
        OnPropertyChanged(nameof(VisibleOrders));
    }

    /// <summary>Opens the card for each newly rejected line once; a line already shown
    /// does not reopen a card the staff closed.</summary>
    private void ExpandNewRejections(IReadOnlyList<OnlineOrderDto> orders)
    {
        // Keyed by line, not order: a card reopens only for a line not seen before, so closing it
        // sticks across refreshes.
        foreach (OnlineOrderDto order in orders.Where(IsKitchenRejected))
        {
            foreach (OnlineOrderLineDto line in RejectedLines(order))
            {
                if (!_autoExpandedLines.Add(line.ItemId)) continue;

                _expanded.Add(order.Id);
            }
        }

        // An order that closed leaves the expanded set.
        HashSet<Guid> open = orders.Where(o => OnlineOrderingRules.IsOpen(o.State)).Select(o => o.Id).ToHashSet();

        // Ids of orders no longer open, or no longer in the list, are pruned so the set does not
        // grow.
        _expanded.RemoveWhere(id => !open.Contains(id));
    }

    /// <summary>The card's „accept by" clock — the order's own moment to act, carried by the
    /// queue itself, never a value the screen computes. Null once the order is not
    /// acceptable any more, which stops the clock.</summary>
    public static DateTime? ClockStartOf(OnlineOrderDto o, DateTime utcNow) =>
        o.State == OnlineOrderState.AwaitingAcceptance && o.AcceptClockStartsAt is { } start
            && DateTime.SpecifyKind(start, DateTimeKind.Utc) > DateTime.SpecifyKind(utcNow, DateTimeKind.Utc)
                ? DateTime.SpecifyKind(start, DateTimeKind.Utc)
                : null;

    /// <summary>How long is left to accept this order; null once it is no longer new.</summary>
    public static TimeSpan? TimeToAccept(OnlineOrderDto o, DateTime utcNow) =>
        o.State == OnlineOrderState.AwaitingAcceptance && o.AcceptBy is { } acceptBy
            ? DateTime.SpecifyKind(acceptBy, DateTimeKind.Utc) - utcNow
            : null;

    /// <summary>A refund that hit a bank error, not a decline: it waits to be tried again.</summary>
    public static bool HasFailedRefund(OnlineOrderDto o) =>
        o.Refunds.Any(r => r.Status == OnlineRefundStatus.Failed);

    public async Task LoadAsync()
    {
        // A courier left on a kitchen or desk tab is moved to a lane they can see.
        if (IsCourierOnly && !Tabs.Contains(Tab))
            Tab = OnlineQueueTab.InDelivery;

        // Per-lane views are reread on each load, so a saved change from elsewhere takes effect
        // here.
        _views = OnlineQueueViews.Parse(_modules.OnlineQueueViews);

        // The spinner shows only on the first load; later loads keep the existing cards visible.
        IsLoading = Orders.Count == 0;
        Error = null;

        Task<ApiResult<List<OnlineOrderDto>>> ordersTask = _api.GetOrdersAsync();
        Task<ApiResult<List<SettingDto>>> settingsTask = _settings.GetOrganizationAsync();
        // Orders, settings and printers load in parallel; one failing does not stop the others.
        await Task.WhenAll(ordersTask, settingsTask, LoadPrinterAsync());

        if (ordersTask.Result.IsSuccess)
            Orders = ordersTask.Result.Data ?? [];
        else
        {
            ErrorCode = ordersTask.Result.ErrorCode;
            Error = ordersTask.Result.ErrorMessage ?? string.Empty;
        }

        if (settingsTask.Result is { IsSuccess: true, Data: { } settings })
        {
            // Paused only for the exact text "true", in any case; a missing key means not paused.
            IsPaused = string.Equals(
                settings.FirstOrDefault(s => s.Key == "online.paused")?.Value,
                "true", StringComparison.OrdinalIgnoreCase);
            BusyMode = OnlineOrderingSettingsJson.TryParseBusy(
                settings.FirstOrDefault(s => s.Key == "online.busy")?.Value);

            OnlineOrderingSettingsDto ordering = OnlineOrderingSettingsJson.ParseOrDefault(
                settings.FirstOrDefault(s => s.Key == "online.ordering")?.Value);

            _defaultPrepMinutes = ordering.DefaultPrepMinutes;
            GeoPoint? venue = ordering.VenueLocation;
            // An invalid venue point is treated as no venue, so the map never centres on it.
            VenueLocation = venue != null && DeliveryZoneGeometry.IsValid(venue) ? venue : null;
            _chargesDeliveryFee = OnlineOrderingRules.ChargesDeliveryFee(ordering);
        }

        // Reached even when loading fails, so the spinner always stops.
        IsLoading = false;
    }

    /// <summary>
    /// Only one refresh runs at a time; a call that arrives while one is in flight returns at once
    /// and is not queued.
    /// </summary>
    public async Task RefreshAsync()
    {
        if (_isRefreshing) return;

        _isRefreshing = true;
        try
        {
            // Snapshot of the change counter. Every local action and every Replace bumps it, so a
            // difference after the await means this fetch began before a local change and would
            // bring it back.
            int before = _changes;
            ApiResult<List<OnlineOrderDto>> result = await _api.GetOrdersAsync();

            // A list fetched while an action is in flight, or before a change landed, is dropped
            // rather than overwriting newer local state. The next refresh picks it up.
            if (_busy.Count > 0 || _changes != before) return;

            // A failed refresh leaves the current list and any error on screen as they are.
            if (result.IsSuccess && result.Data is not null)
            {
                Orders = result.Data;
                Error = null;
            }
        }
        finally
        {
            _isRefreshing = false;
        }
    }

    /// <summary>Online-paid is not „paid": the desk still rings the cash register for an
    /// order the customer settled in the app.</summary>
    public static OnlinePayState PayStateOf(OnlineOrderDto o) => o.PaymentStatus == PaymentStatus.Paid
        ? OnlinePayState.Paid
        : o.Payment == OnlinePaymentChoice.Online && o.BalanceDue <= 0
            ? OnlinePayState.PaidOnline
            : OnlinePayState.Due;

    public async Task<bool> SetPausedAsync(bool paused)
    {
        IsTogglingPause = true;

        ApiResult<bool> result;
        try
        {
            result = await _settings.UpsertOrganizationSettingAsync(new UpsertSettingRequest(
                "online.paused", paused ? "true" : "false"));
        }
        finally
        {
            IsTogglingPause = false;
        }

        if (result.IsSuccess)
            IsPaused = paused;
        else
        {
            ActionErrorCode = result.ErrorCode;
            ActionError = result.ErrorMessage ?? string.Empty;
        }

        return result.IsSuccess;
    }

    public static IReadOnlyList<int> BusyChoices => OnlineOrderingRules.BusyChoices;

    /// <summary>How long busy mode lasts: null is until switched off, else the preset minutes.</summary>
    public static IReadOnlyList<int?> BusyDurationsMinutes { get; } = [null, 60, 120, 180];

    public static IReadOnlyList<int> PrepChoices { get; } = [10, 15, 20, 30, 45, 60];

    public int BusyMinutesAt(DateTime utcNow) => OnlineOrderingRules.BusyMinutes(BusyMode, utcNow);

    /// <summary>
    /// The end time is shown only while busy mode still has minutes. An expired mode shows no time.
    /// </summary>
    public DateTime? BusyUntilAt(DateTime utcNow) => BusyMinutesAt(utcNow) <= 0 ? null : BusyMode?.Until;

    public Task<bool> SetBusyAsync(int minutes) => SetBusyAsync(minutes, BusyForMinutes, DateTime.UtcNow);

    /// <summary>Sets how long busy mode lasts; while busy, it is saved right away.
    /// Null — until further notice — is a real duration.</summary>
    public async Task<bool> SetBusyForAsync(int? forMinutes)
    {
        BusyForMinutes = forMinutes;

        int minutes = BusyMinutesAt(DateTime.UtcNow);
        // With busy mode currently off (0 minutes), only the duration is kept locally and nothing
        // is saved; the call reports success.
        return minutes == 0 || await SetBusyAsync(minutes, forMinutes, DateTime.UtcNow);
    }

    public async Task<bool> SetBusyAsync(int minutes, int? forMinutes, DateTime utcNow)
    {
        // Only the listed busy choices are accepted; anything else returns false without calling
        // the server.
        if (!BusyChoices.Contains(minutes)) return false;

        // Minutes of zero or less clear busy mode. A duration of null or zero or less means no end
        // time. Example: 15:00 UTC with 60 minutes → Until 16:00 UTC.
        OnlineBusyDto? busy = minutes <= 0
            ? null
            : new OnlineBusyDto(minutes, forMinutes is > 0 ? DateTime.SpecifyKind(utcNow, DateTimeKind.Utc).AddMinutes(forMinutes.Value) : null);

        IsSettingBusy = true;
        ApiResult<bool> result;
        try
        {
            result = await _settings.UpsertOrganizationSettingAsync(new UpsertSettingRequest(
                "online.busy", OnlineOrderingSettingsJson.SerializeBusy(busy)));
        }
        finally
        {
            IsSettingBusy = false;
        }

        // Local state follows only a saved value, so the screen never shows a busy mode the server
        // refused.
        if (result.IsSuccess)
            BusyMode = busy;
        else
        {
            ActionErrorCode = result.ErrorCode;
            ActionError = result.ErrorMessage ?? string.Empty;
        }

        return result.IsSuccess;
    }

    public Task<bool> ActAsync(OnlineOrderDto order, OnlineOrderAction action) => action switch
    {
        OnlineOrderAction.MarkReady => RunAsync(order.Id, () => _api.MarkReadyAsync(order.Id)),
        OnlineOrderAction.Complete => RunAsync(order.Id, () => _api.CompleteAsync(order.Id)),
        OnlineOrderAction.RetryRefund when order.Refunds.FirstOrDefault(r => r.Status == OnlineRefundStatus.Failed) is { } refund
            => RunAsync(order.Id, () => _api.RetryRefundAsync(order.Id, refund.Id)),
        _ => Task.FromResult(false),
    };

    public static bool NeedsForm(OnlineOrderAction action) => action is
        OnlineOrderAction.Accept
        or OnlineOrderAction.Edit
        or OnlineOrderAction.Reject
        or OnlineOrderAction.NoShow
        or OnlineOrderAction.CollectPayment
        or OnlineOrderAction.OutForDelivery
        or OnlineOrderAction.DeliveryFailed;

    public Task<bool> AcknowledgeRejectionAsync(OnlineOrderDto order, OnlineOrderLineDto line) =>
        RunAsync(order.Id, () => _api.AcknowledgeRejectionAsync(order.Id, line.ItemId));

    /// <summary>Refreshes in place on success. Two actions on one order can never be in
    /// flight at once — whatever the screen asks.</summary>
    private async Task<bool> RunAsync(Guid id, Func<Task<ApiResult<OnlineOrderDto>>> call)
    {
        // HashSet.Add returns false when the id is already present, so a second action on the same
        // order is refused with Conflict and never reaches the server.
        if (!_busy.Add(id))
        {
            ActionErrorCode = ErrorCode.Conflict;
            ActionError = string.Empty;
            return false;
        }

        // Bumped before the call, so a refresh already awaiting the server discards its answer
        // even if it returns first.
        _changes++;
        ActionError = null;
        // An empty property name tells bindings that everything changed, so the card's busy state
        // shows at once.
        OnPropertyChanged(string.Empty);

        ApiResult<OnlineOrderDto> result;
        try
        {
            // The call is invoked only here, inside the busy guard. For the combined
            // remove-then-accept call this means both requests run under one guard.
            result = await call();
        }
        catch (Exception)
        {
            result = ApiResult<OnlineOrderDto>.Failure(ErrorCode.InternalError, string.Empty);
        }
        finally
        {
            // Cleared in finally, before the result is applied, so the Replace below is not
            // blocked by this order's own flag.
            _busy.Remove(id);
        }

        if (result.IsSuccess && result.Data is not null)
        {
            // Only a success that carries the updated order changes the list. A failure leaves the
            // card as the last refresh showed it.
            Replace(result.Data);
            return true;
        }

        ActionErrorCode = result.ErrorCode;
        ActionError = result.ErrorMessage ?? string.Empty;
        OnPropertyChanged(string.Empty);
        return false;
    }

    /// <summary>
    /// Swaps in the server's copy of one order, or appends it when the list doesn't hold it yet.
    /// </summary>
    private void Replace(OnlineOrderDto updated)
    {
        // A second bump, so a refresh that started during the action still sees a changed counter.
        _changes++;

        // A new list, not an in-place edit: assigning a new reference is what raises
        // OnOrdersChanged and its badge, expansion and route updates.
        List<OnlineOrderDto> list = Orders.ToList();
        int i = list.FindIndex(o => o.Id == updated.Id);
        if (i >= 0)
            list[i] = updated;
        else
            list.Add(updated);

        Orders = list;
    }

    /// <summary>When the order will go on the station screen — null while kitchen time
    /// is not awaited.</summary>
    public DateTime? AcceptKitchenStart => AcceptTarget is { } order ? KitchenStartOf(order, DateTime.UtcNow) : null;

    /// <summary>
    /// The prep time the accept form opens with.
    /// </summary>
    public int DefaultAcceptMinutes(DateTime utcNow)
    {
        // The last chosen time is what the next accept starts from.
        if (_lastChosenPrepMinutes is { } lastChosen) return lastChosen;

        // A configured default outside 1..MaxPrepMinutes, including zero or negative, falls back
        // to 20.
        int preset = _defaultPrepMinutes > 0 && _defaultPrepMinutes <= MaxPrepMinutes ? _defaultPrepMinutes : 20;
        // Busy mode adds its minutes on top. Example: default 20, busy +15 → 35; default 590, busy
        // +30 → 620, clamped to 600.
        return Math.Clamp(preset + BusyMinutesAt(utcNow), MinPrepMinutes, MaxPrepMinutes);
    }

    public void BeginAccept(OnlineOrderDto order)
    {
        AcceptTarget = order;
        PrepMinutes = DefaultAcceptMinutes(DateTime.UtcNow);
        ActionError = null;
    }

    public async Task<bool> ConfirmAcceptAsync()
    {
        OnlineOrderDto? target = AcceptTarget;
        if (target is null) return false;

        IsSubmitting = true;
        // Clamped again at send time because PrepMinutes may have been set outside the form.
        int minutes = Math.Clamp(PrepMinutes, MinPrepMinutes, MaxPrepMinutes);
        bool ok;
        try
        {
            ok = await RunAsync(target.Id, () => _api.AcceptAsync(target.Id, minutes));
        }
        finally
        {
            IsSubmitting = false;
        }

        if (ok)
        {
            AcceptTarget = null;
            // Remembered only after the server accepted, so a failed accept does not change the
            // next default.
            _lastChosenPrepMinutes = minutes;
        }

        return ok;
    }

    /// <summary>Whether the customer's age has to be confirmed when the order is handed over.</summary>
    public static bool NeedsAgeCheck(OnlineOrderDto order) =>
        order.AgeCheck == AgeCheckState.Pending;

    /// <summary>An age-restricted line still on the order.</summary>
    private static bool IsAdultLine(OnlineOrderLineDto line) =>
        line.IsAgeRestricted && !line.IsDeliveryFee && line.Status != OrderItemStatus.Cancelled;

    /// <summary>The age-restricted items can be taken off only if the order has something
    /// else to go out with.</summary>
    public static bool CanRemoveAdultItems(OnlineOrderDto order) =>
        NeedsAgeCheck(order) && order.Lines.Any(l => !IsAdultLine(l) && !l.IsDeliveryFee && l.Status != OrderItemStatus.Cancelled);

    /// <summary>The adult age as the customer was told.</summary>
    public int AdultAge => _modules.AdultAge;
    public string AdultAgeLabel => _modules.AdultAgeLabel;

    /// <summary>Removes the age-restricted items, then accepts — the accept is only sent once
    /// the removal goes through. One failed step leaves the dialog as it was.</summary>
    public async Task<bool> ConfirmAcceptWithoutAdultItemsAsync()
    {
        OnlineOrderDto? target = AcceptTarget;
        if (target is null || !CanRemoveAdultItems(target)) return false;

        IsSubmitting = true;

        // Every age-restricted, non-fee, non-cancelled line is sent with quantity 0 in one edit.
        int minutes = Math.Clamp(PrepMinutes, MinPrepMinutes, MaxPrepMinutes);
        EditOnlineOrderRequest removal = new(
            target.Lines.Where(IsAdultLine).Select(l => new OnlineLineQuantityChange(l.ItemId, 0)).ToList(),
            Array.Empty<OnlineOrderLineRequest>());

        bool ok;
        try
        {
            // Edit and accept run inside one RunAsync, so the order stays busy across both and no
            // refresh can slip in between.
            ok = await RunAsync(target.Id, async () =>
            {
                ApiResult<OnlineOrderDto> edited = await _api.EditAsync(target.Id, removal);

                // A failed edit is returned as is and the accept is never sent. Only the accept's
                // result reaches the list on success.
                return !edited.IsSuccess ? edited : await _api.AcceptAsync(target.Id, minutes);
            });
        }
        finally
        {
            IsSubmitting = false;
        }

        if (ok)
        {
            AcceptTarget = null;
            _lastChosenPrepMinutes = minutes;
        }

        return ok;
    }

    public IReadOnlyList<OnlineRejectReason> RejectReasons =>
        RejectTarget is { } o
            ? NeedsAgeCheck(o)
                ? [OnlineRejectReason.AgeNotVerified, .. RejectReasonsFor(o.Fulfillment)]
                : RejectReasonsFor(o.Fulfillment)
            : [];

    /// <summary>The reasons staff can pick; the delivery ones only for a delivery. NotAnswered is the
    /// service's own, when nobody decides in time.</summary>
    public static IReadOnlyList<OnlineRejectReason> RejectReasonsFor(OnlineFulfillment fulfillment) =>
        fulfillment == OnlineFulfillment.Delivery
            ? [OnlineRejectReason.ItemUnavailable, OnlineRejectReason.TooBusy, OnlineRejectReason.Closed,
                OnlineRejectReason.OutOfDeliveryArea, OnlineRejectReason.DeliveryUnavailable,
                OnlineRejectReason.CustomerUnreachable, OnlineRejectReason.Other]
            : [OnlineRejectReason.ItemUnavailable, OnlineRejectReason.TooBusy, OnlineRejectReason.Closed,
                OnlineRejectReason.CustomerUnreachable, OnlineRejectReason.Other];

    public void BeginReject(OnlineOrderDto order)
    {
        RejectTarget = order;
        // Age-check orders default to the adult-items reason. A ready delivery defaults to
        // could-not-deliver; everything else to out of stock.
        RejectReason = NeedsAgeCheck(order)
            ? OnlineRejectReason.AgeNotVerified
            : order is not null
              && order.Fulfillment == OnlineFulfillment.Delivery
              && order.State == OnlineOrderState.Ready
                ? OnlineRejectReason.DeliveryUnavailable
                : OnlineRejectReason.ItemUnavailable;
        RejectNote = string.Empty;
        ActionError = null;
    }

    public async Task<bool> ConfirmRejectAsync()
    {
        OnlineOrderDto? target = RejectTarget;
        if (target is null) return false;

        IsSubmitting = true;
        // A blank or whitespace-only note is sent as null, otherwise trimmed.
        string? note = string.IsNullOrWhiteSpace(RejectNote) ? null : RejectNote.Trim();
        bool ok;
        try
        {
            ok = await RunAsync(target.Id, () => _api.RejectAsync(target.Id, RejectReason, note));
        }
        finally
        {
            IsSubmitting = false;
        }

        if (ok) RejectTarget = null;
        return ok;
    }

    public decimal RefundableAmount =>
        NotCollectedTarget is { } o ? Math.Max(0, o.PaidOnline - o.RefundedAmount) : 0m;

    public IReadOnlyList<OnlineNoShowRefund> NotCollectedChoices =>
        NotCollectedTarget is { } o
            ? IsCourierOnly
                ? [OnlineNoShowRefund.None]
                : OnlineOrderingRules.NotCollectedRefunds(
                    RefundableAmount, o.PaymentStatus == PaymentStatus.Paid, o.BalanceDue)
            : [];

    public bool CanRefundPartial => NotCollectedChoices.Contains(OnlineNoShowRefund.Partial);

    public bool ShowsRefundChoice => NotCollectedChoices.Count > 1;

    public bool IsPartialRefund => NotCollectedRefund == OnlineNoShowRefund.Partial;

    public bool PartialAmountInvalid =>
        IsPartialRefund && (PartialRefundAmount is null or <= 0 || PartialRefundAmount > RefundableAmount);

    public bool CanConfirmNotCollected =>
        NotCollectedTarget is not null && !IsSubmitting
        && NotCollectedChoices.Contains(NotCollectedRefund) && !PartialAmountInvalid;

    public void BeginNotCollected(OnlineOrderDto order)
    {
        NotCollectedTarget = order;
        // Opens on a full refund when that is offered, else on charging the card.
        NotCollectedRefund = NotCollectedChoices.Contains(OnlineNoShowRefund.Full)
            ? OnlineNoShowRefund.Full
            : OnlineNoShowRefund.None;
        PartialRefundAmount = null;
        NotCollectedNote = string.Empty;
        ActionError = null;
    }

    public async Task<bool> ConfirmNotCollectedAsync()
    {
        OnlineOrderDto? target = NotCollectedTarget;
        if (target is null || !CanConfirmNotCollected) return false;

        IsSubmitting = true;
        CloseNotCollectedRequest request = new(
            NotCollectedRefund,
            IsPartialRefund ? PartialRefundAmount : null,
            string.IsNullOrWhiteSpace(NotCollectedNote) ? null : NotCollectedNote.Trim());

        bool ok;
        try
        {
            ok = await RunAsync(target.Id, () => _api.CloseNotCollectedAsync(target.Id, request));
        }
        finally
        {
            IsSubmitting = false;
        }

        if (ok) NotCollectedTarget = null;
        return ok;
    }

    private void NotifyNotCollected()
    {
        OnPropertyChanged(nameof(RefundableAmount));
        OnPropertyChanged(nameof(NotCollectedChoices));
        OnPropertyChanged(nameof(CanRefundPartial));
        OnPropertyChanged(nameof(IsPartialRefund));
        OnPropertyChanged(nameof(PartialAmountInvalid));
        OnPropertyChanged(nameof(CanConfirmNotCollected));
    }

    public decimal CollectAmount => CollectTarget?.BalanceDue ?? 0m;

    public void BeginCollect(OnlineOrderDto order)
    {
        CollectTarget = order;
        ActionError = null;
    }

    /// <summary>Returns the error to show, or null once the payment is collected.</summary>
    public async Task<string?> CollectAsync(DraneTro.Contracts.Order.PaymentMethod method)
    {
        OnlineOrderDto? target = CollectTarget;
        if (target is null) return null;

        bool ok = await RunAsync(target.Id, () => _api.CollectAsync(target.Id, method));
        // An empty string, never null, marks failure, because null means success to the caller.
        if (!ok) return ActionError ?? string.Empty;

        CollectTarget = null;
        return null;
    }

    private async Task LoadPrinterAsync()
    {
        Task<ApiResult<List<ResolvedSettingDto>>> settingsTask = _settings.GetResolvedAsync();
        Task<ApiResult<List<DraneTro.Contracts.Printer.PrinterConfigDto>>> printersTask = _printers.GetAllAsync();
        await Task.WhenAll(settingsTask, printersTask);

        Guid? receiptPrinter = null;
        if (settingsTask.Result is { IsSuccess: true, Data: { } settings }
            && Guid.TryParse(settings.FirstOrDefault(s => s.Key == "order.receipt.printer")?.Value, out Guid p))
            receiptPrinter = p;

        // The printer flags are first inferred from the receipt setting alone; a successful
        // printer list below overrides them.
        ReceiptPrinterConfigured = receiptPrinter is not null;
        OrgHasPrinters = receiptPrinter is not null;

        if (printersTask.Result is { IsSuccess: true, Data: { } printers })
        {
            OrgHasPrinters = printers.Count > 0;
            // Fiscal mode is decided only when the printer list loads; otherwise it keeps its
            // previous value, initially true.
            ReceiptPrinterIsFiscal = DraneTro.Core.Services.Printing.FiscalReceiptMode.IsActive(printers, receiptPrinter);
        }
    }

    public bool CanSendOut => SendOutTarget is not null && SelectedCourierId is not null && !IsSubmitting;

    /// <summary>Everyone who could run the job, the ones on shift first.</summary>
    public async Task BeginSendOutAsync(OnlineOrderDto order)
    {
        SendOutTarget = order;
        ActionError = null;
        SelectedCourierId = null;
        Couriers = [];
        IsLoadingCouriers = true;

        ApiResult<List<CourierDto>> result;
        try
        {
            result = await _users.GetCouriersAsync();
        }
        finally
        {
            IsLoadingCouriers = false;
        }

        if (!result.IsSuccess)
        {
            ActionErrorCode = result.ErrorCode;
            ActionError = result.ErrorMessage ?? string.Empty;
            return;
        }

        // Available couriers first. Within each group non-owners come before the owner, because
        // false sorts before true.
        Couriers = (result.Data ?? [])
            .OrderByDescending(c => c.IsAvailable)
            .ThenBy(c => c.IsOwner)
            .ToList();

        // Among the ones free to go — owner by default only when nobody else is.
        SelectedCourierId = DefaultCourier(Couriers)?.UserId;
    }

    /// <summary>The courier the sheet opens with: the only available courier who is not the
    /// owner, else the only available courier; otherwise none.</summary>
    public static CourierDto? DefaultCourier(IReadOnlyList<CourierDto> couriers)
    {
        List<CourierDto> available = couriers.Where(c => c.IsAvailable).ToList();
        List<CourierDto> others = available.Where(c => !c.IsOwner).ToList();

        // Example: Ana and the owner available → Ana. Only the owner available → the owner. Two
        // non-owners available → none chosen.
        return others.Count == 1 ? others[0]
            : available.Count == 1 ? available[0]
            : null;
    }

    /// <summary>Couriers free to go right now.</summary>
    public IReadOnlyList<CourierDto> AvailableCouriers => Couriers.Where(c => c.IsAvailable).ToList();

    public IReadOnlyList<CourierDto> OtherCouriers => Couriers.Where(c => !c.IsAvailable).ToList();

    public async Task<bool> ConfirmSendOutAsync()
    {
        OnlineOrderDto? target = SendOutTarget;
        // The courier is looked up in the loaded list, so a selected id no longer there cancels
        // the send.
        CourierDto? courier = target is null ? null : Couriers.FirstOrDefault(c => c.UserId == SelectedCourierId);
        if (courier is null) return false;

        IsSubmitting = true;
        bool ok;
        try
        {
            ok = await RunAsync(target!.Id, () => _api.SendOutAsync(target.Id, courier.UserId, courier.Name));
        }
        finally
        {
            IsSubmitting = false;
        }

        if (ok) SendOutTarget = null;
        return ok;
    }

    public List<PublicMenuItemDto> MenuMatches
    {
        get
        {
            // An item with a required choice cannot be added from here: added as sold
            // as-is, it would be a different order than the one the customer put in.
            return MenuItems
                .Where(i => i.IsAvailable
                    && i.IsAvailableNow
                    && !i.ModifierGroups.Any(g => g.IsRequired || g.MinSelection > 0))
                .Where(i => MenuSearch.Length == 0 || i.Name.Contains(MenuSearch.Trim(), StringComparison.CurrentCultureIgnoreCase))
                .Take(20)
                .ToList();
        }
    }

    public decimal EditTotal =>
        EditLines.Sum(l => l.Total) + EditAdditions.Sum(a => a.Total);

    /// <summary>
    /// The delivery fee does not count toward the minimum order. A minimum of zero or less never
    /// blocks.
    /// </summary>
    public bool EditBelowMinimum =>
        EditTarget is { MinimumOrder: > 0 } target
        && EditLines.Where(l => !l.Line.IsDeliveryFee).Sum(l => l.Total) + EditAdditions.Sum(a => a.Total) < target.MinimumOrder;

    /// <summary>True when the change re-prices a delivery — the checkout quotes the zone
    /// before the fee is summed, which the list cannot do.</summary>
    public bool EditRecalculatesFee => _chargesDeliveryFee && EditTarget?.Fulfillment == OnlineFulfillment.Delivery;

    /// <summary>
    /// Positive means more was paid online than the edited total; it is zero for anything not paid
    /// online. Example: paid 30, refunded 5, new total 20 → 5.
    /// </summary>
    public decimal EditDifference =>
        EditTarget is null
            ? 0m
            : EditTarget.Payment != OnlinePaymentChoice.Online
                ? 0m
                : EditTarget.PaidOnline - EditTarget.RefundedAmount - EditTotal;

    /// <summary>
    /// Saving needs an actual change and something other than the delivery fee left on the order.
    /// </summary>
    public bool CanSaveEdit => EditTarget is not null && !IsSubmitting
        && (EditLines.Any(l => l.Quantity != l.Line.Quantity) || EditAdditions.Count > 0)
        && (EditLines.Any(l => l.Quantity > 0 && !l.Line.IsDeliveryFee) || EditAdditions.Count > 0);

    public async Task BeginEditAsync(OnlineOrderDto order)
    {
        EditTarget = order;
        // Once the order has left Placed, its lines count as in the kitchen and lock by status.
        EditLines = order.Lines.Select(l => new EditLine(l, inKitchen: order.OrderStatus != OrderStatus.Created)).ToList();

        foreach (EditLine line in EditLines)
            line.PropertyChanged += (_, _) => NotifyEdit();

        EditAdditions = [];
        MenuSearch = string.Empty;
        ActionError = null;

        // The menu is fetched only once per view model and only when the organization has a slug.
        if (MenuItems.Count == 0 && !string.IsNullOrEmpty(_profile.OrganizationSlug))
        {
            IsLoadingMenu = true;
            try
            {
                ApiResult<PublicMenuService.MenuBySlugResult> result = await _menu.GetMenuBySlugAsync(_profile.OrganizationSlug);

                if (result is { IsSuccess: true, Data: { } menu })
                    MenuItems = menu.Categories.SelectMany(c => c.Items).Concat(menu.UncategorizedItems).DistinctBy(i => i.Id).ToList();
            }
            finally
            {
                IsLoadingMenu = false;
            }
        }

        NotifyEdit();
    }

    public void ChangeEditQuantity(EditLine line, int delta)
    {
        // Locked lines never change, and increases are refused where the line forbids them.
        if (line.IsLocked || delta > 0 && !line.CanIncrease) return;

        // Quantities stay within 0..99; 0 removes the line on save.
        line.Quantity = Math.Clamp(line.Quantity + delta, 0, 99);
    }

    public void AddToEdit(PublicMenuItemDto item, PublicMenuVariantDto? variant = null)
    {
        variant ??= item.Variants.Count > 0 ? item.Variants[0] : null;

        List<EditAddition> additions = EditAdditions.ToList();
        // The same item and variant adds one to the existing row instead of a new row.
        int i = additions.FindIndex(a => a.Item.Id == item.Id && a.Variant?.Id == variant?.Id);

        if (i >= 0)
            additions[i] = additions[i] with { Quantity = additions[i].Quantity + 1 };
        else
            additions.Add(new EditAddition(item, variant, 1));

        EditAdditions = additions;
        NotifyEdit();
    }

    public void RemoveAddition(EditAddition addition)
    {
        EditAdditions = EditAdditions.Where(a => a != addition).ToList();
        NotifyEdit();
    }

    public async Task<bool> SaveEditAsync()
    {
        OnlineOrderDto? target = EditTarget;
        if (target is null || !CanSaveEdit) return false;

        IsSubmitting = true;

        EditOnlineOrderRequest request = new(
            EditLines.Where(l => l.Quantity != l.Line.Quantity).Select(l => new OnlineLineQuantityChange(l.Line.ItemId, l.Quantity)).ToList(),
            EditAdditions.Select(a => new OnlineOrderLineRequest(a.Item.Id, a.Variant?.Id, a.Quantity, [], null)).ToList());

        bool ok;
        try
        {
            ok = await RunAsync(target.Id, () => _api.EditAsync(target.Id, request));
        }
        finally
        {
            IsSubmitting = false;
        }

        if (ok) EditTarget = null;
        return ok;
    }

    public void CancelForms()
    {
        SendOutTarget = null;
        AcceptTarget = null;
        RejectTarget = null;
        CollectTarget = null;
        EditTarget = null;
        NotCollectedTarget = null;
    }

    private void NotifyEdit()
    {
        OnPropertyChanged(nameof(EditTotal));
        OnPropertyChanged(nameof(EditDifference));
        OnPropertyChanged(nameof(CanSaveEdit));
        OnPropertyChanged(nameof(EditBelowMinimum));
    }

    /// <summary>Null until configured — the map then shows coordinates, never a guessed depot.</summary>
    public GeoPoint? VenueLocation { get; private set; }

    /// <summary>For a courier, every drive out; for anyone else, the drives assigned to them.</summary>
    public List<OnlineOrderDto> MyDeliveries =>
        Orders.Where(o => o.State == OnlineOrderState.OutForDelivery
            && (IsCourierOnly || (o.CourierId is { } id && id == _profile.CurrentUser?.Id))).ToList();

    /// <summary>
    /// A courier always gets the map; others only when the delivery lane has drives.
    /// </summary>
    public bool HasRouteMap(OnlineQueueTab tab) => tab == OnlineQueueTab.InDelivery
        && (IsCourierOnly || MyDeliveries.Count > 0 || CountOf(OnlineQueueTab.InDelivery) > 0);

    /// <summary>No drive of mine among the open drives, but the lane has some — the
    /// office's map shows them all, named.</summary>
    public bool IsAllCouriersMap => !IsCourierOnly
        && MyDeliveries.Count == 0
        && CountOf(OnlineQueueTab.InDelivery) > 0;

    /// <summary>The office has drives of its own on the map and sees them in place of the
    /// lane's other drives.</summary>
    public bool RouteShowsOnlyMine => !IsCourierOnly
        && MyDeliveries.Count > 0
        && MyDeliveries.Count < CountOf(OnlineQueueTab.InDelivery);

    /// <summary>Whether the map has anything to show.</summary>
    public bool RouteMapHasPins => IsAllCouriersMap ? CourierPins.Count > 0 : RouteStops.Count > 0;

    private List<OnlineOrderDto> OutDeliveries => Orders
        .Where(o => o.State == OnlineOrderState.OutForDelivery).ToList();

    /// <summary>Every open drive with coordinates, numbered per courier so the list of
    /// couriers can point at its pin.</summary>
    public IReadOnlyList<CourierPin> CourierPins
    {
        get
        {
            List<OnlineOrderDto> drives = OutDeliveries;
            Dictionary<string, int> index = CourierKeys(drives);

            return drives
                .Where(o => ToStop(o) is not null)
                .Select(o => new CourierPin(o, index[CourierKey(o)], o.CourierName))
                .ToList();
        }
    }

    /// <summary>One line per courier on the map — pin number, name, drives.</summary>
    public IReadOnlyList<(int Index, string? Name, int Orders)> CourierLegend
    {
        get
        {
            List<OnlineOrderDto> drives = OutDeliveries;
            Dictionary<string, int> index = CourierKeys(drives);

            return drives
                .GroupBy(CourierKey)
                .Select(g => (index[g.Key], g.First().CourierName, g.Count()))
                .OrderBy(t => t.Item1)
                .ToList();
        }
    }

    /// <summary>Open drives without coordinates — no pin, the list under the map keeps them.</summary>
    public IReadOnlyList<RouteStopRow> UnplacedCourierDeliveries => OutDeliveries
        .Where(o => ToStop(o) is null)
        .Select(o => new RouteStopRow(o, null, MapLink.DirectionsTo(null, o.Address, TravelMode)))
        .ToList();

    /// <summary>Changes only with the set of pinned drives, so the map zooms anew on changes,
    /// never on the queue's own periodic refresh.</summary>
    public int CourierPinsVersion
    {
        get
        {
            HashCode hash = new();
            // Ids are sorted before hashing, so a refresh that returns the same drives in another
            // order keeps the same version.
            foreach (Guid id in CourierPins.Select(p => p.Order.Id).Order())
                hash.Add(id);

            return hash.ToHashCode();
        }
    }

    /// <summary>
    /// Orders with no courier share the empty key and so one pin number.
    /// </summary>
    private static string CourierKey(OnlineOrderDto o) => o.CourierId?.ToString() ?? string.Empty;

    /// <summary>Numbers the couriers in one fixed order — first by name, the unnamed last — so
    /// a pin keeps its number from refresh to refresh.</summary>
    private static Dictionary<string, int> CourierKeys(IEnumerable<OnlineOrderDto> orders) => orders
        .GroupBy(CourierKey)
        .OrderBy(g => g.First().CourierName ?? "\uffff", StringComparer.CurrentCultureIgnoreCase)
        .ThenBy(g => g.Key, StringComparer.Ordinal)
        .Select((g, i) => (g.Key, i + 1))
        .ToDictionary(t => t.Key, t => t.Item2);

    /// <summary>Where the run starts: the courier's own position when they have sent one.</summary>
    public GeoPoint? RouteStart => CourierPosition ?? VenueLocation ?? PlacedStops().FirstOrDefault()?.Point;

    public IReadOnlyList<RouteStopRow> RouteStops
    {
        get
        {
            Dictionary<Guid, OnlineOrderDto> byId = MyDeliveries.ToDictionary(o => o.Id);

            // A road, when there is one, schedules from its own leg durations; otherwise the
            // plan's own estimates do. Either way the stops keep the planned order.
            var ordered = OrderedStops(byId);

            GeoPoint? startPoint = RouteStart;
            // No start point means no venue, no courier position and no placed stop.
            if (startPoint is null) return [];   // the box below says why there is nothing here

            // ScheduleFromLegs may give null; the plan's own schedule is then used. It gets a
            // heading only when the start is the courier's real position.
            IReadOnlyList<PlannedStop> planned = (CurrentRoad is { } road
                    ? CourierRoute.ScheduleFromLegs(ordered, road.Legs.Select(l => l.DurationSeconds).ToList(), DateTime.UtcNow)
                    : null)
                ?? CourierRoute.Schedule(startPoint, CourierPosition is null ? null : CourierHeading, ordered, DateTime.UtcNow, TravelMode);

            return planned
                .Select(p => new RouteStopRow(byId[p.Id], p, MapLink.DirectionsTo(byId[p.Id].DeliveryPoint, byId[p.Id].Address, TravelMode)))
                .ToList();
        }
    }

    /// <summary>The stops in the planned order — the road has to be asked about exactly this
    /// sequence so its legs stay aligned with it. Ids with no coordinates fall away.</summary>
    private List<RouteStop> OrderedStops(IReadOnlyDictionary<Guid, OnlineOrderDto> byId) => _routeOrder
        .Where(byId.ContainsKey)
        .Select(id => ToStop(byId[id]))
        .OfType<RouteStop>()
        .ToList();

    /// <summary>Where a drive really goes, not the straight line between stops.</summary>
    public async Task UpdateRoadAsync()
    {
        // The all-couriers map mixes several couriers' stops, so no single road is asked for.
        if (IsLoadingRoad || IsAllCouriersMap) return;   // six drivers' stops are not one route

        GeoPoint? start = RouteStart;
        if (start is null) return;

        // Before the courier position or a venue is known, the start is only the first stop. That
        // waits, unless location is known to be unavailable.
        if (CourierPosition is null && VenueLocation is null && !IsLocationUnavailable) return;

        Dictionary<Guid, OnlineOrderDto> byId = MyDeliveries.ToDictionary(o => o.Id);
        List<RouteStop> ordered = OrderedStops(byId);
        if (ordered.Count == 0) return;

        // A single stop at the start has no road to ask for.
        if (ordered.Count == 1 && ordered[0].Point.Equals(start)) return;

        string key = StopsKey();
        DateTime now = DateTime.UtcNow;

        // Once the courier's own position has arrived, the road is worth asking about afresh:
        // a drive planned from the venue must not be checked against it.
        bool fromCourier = CourierPosition is not null;
        bool fromCourierAppeared = fromCourier && !_roadFromCourier;

        // Same stops and mode as the last fetch, and no new courier position since.
        if (key == _roadStopsKey && !fromCourierAppeared)
        {
            // A failed road is not forever, but it is retried gently — not on every refresh.
            if (_roadFailed)
            {
                // After a failure, a retry waits at least 20 seconds however often this is called.
                if (now - _roadFetchedAt < RoadRetryInterval) return;
            }
            else if (!(_roadStart is { } then && DeliveryZoneGeometry.DistanceMeters(then, start) >= RoadRefreshMeters)
                     || now - _roadFetchedAt < RoadRefreshInterval)
            {
                return;
            }
        }

        List<GeoPoint> points = new() { start };
        // At most 24 stops plus the start go to the server.
        points.AddRange(ordered.Take(24).Select(s => s.Point));

        IsLoadingRoad = true;
        // Starts as failed, so a throw leaves the retry interval in force.
        bool failed = true;
        try
        {
            ApiResult<CourierRouteDto> result = await _api.GetCourierRouteAsync(new CourierRouteRequest(TravelMode, points));
            CourierRouteDto road = result is { IsSuccess: true, Data: { } data }
                ? data
                : new CourierRouteDto(CourierRouteStatus.Unavailable, [], []);

            // The legs were worked out for exactly these stops, in this order: a road that
            // does not line up segment for segment with them keeps no legs — the schedule
            // falls back to its own minutes.
            if (road.Status == CourierRouteStatus.Found && road.Legs.Count != ordered.Count)
                road = road with { Legs = [] };

            _road = road;
            failed = road.Status != CourierRouteStatus.Found;
        }
        catch (Exception)
        {
            _road = new CourierRouteDto(CourierRouteStatus.Unavailable, [], []);
        }
        finally
        {
            // Recorded even on failure or throw, so the key and time checks above apply to the
            // next call.
            _roadStopsKey = key;
            _roadStart = start;
            _roadFetchedAt = now;
            _roadFromCourier = fromCourier;
            _roadFailed = failed;
            IsLoadingRoad = false;
        }

        NotifyRoute();
    }

    /// <summary>Everything that shapes the road, so a changed order, mode or drive number
    /// plans one again.</summary>
    private string StopsKey() =>
        $"{TravelMode}:{string.Join(',', _routeOrder.Where(id => MyDeliveries.Any(o => o.Id == id)))}";

    /// <summary>Deliveries the courier has no coordinates for — they wait below the map.</summary>
    public IReadOnlyList<RouteStopRow> UnplacedDeliveries => MyDeliveries
        .Where(o => ToStop(o) is null)
        .Select(o => new RouteStopRow(o, null, MapLink.DirectionsTo(null, o.Address, TravelMode)))
        .ToList();

    /// <summary>Google Maps caps directions at ten stops (waypoints plus destination).</summary>
    public string RouteLink => MapLink.Route(RouteStops.Select(r => r.Order.DeliveryPoint).ToList(), TravelMode);

    /// <summary>
    /// More than ten stops cannot all fit the directions link, so the screen marks it as partial.
    /// </summary>
    public bool RouteLinkIsPartial => RouteStops.Count > 10;

    /// <summary>The drive whose detail sheet is open — whether it stands on the route or in
    /// the box below.</summary>
    public RouteStopRow? RouteDetail => RouteDetailId is not { } id ? null
        : RouteStops.FirstOrDefault(r => r.Order.Id == id)
            ?? UnplacedDeliveries.FirstOrDefault(r => r.Order.Id == id);

    public void CloseRouteDetail() => RouteDetailId = null;

    /// <summary>The place's own pin when the coordinates are real; the map search for the
    /// address otherwise.</summary>
    public static string PlaceLink(OnlineOrderDto order) => MapLink.For(order.DeliveryPoint, order.Address);

    /// <summary>A delivery to the door, with an address to point at — a takeaway has
    /// nothing to show.</summary>
    public static bool CanShowOnMap(OnlineOrderDto o) =>
        o.Fulfillment == OnlineFulfillment.Delivery && o.Address is not null;

    /// <summary>Opens the „Where is it?" card straight away: the address alone speaks,
    /// the pin only sharpens it.</summary>
    public bool BeginLocation(OnlineOrderDto order)
    {
        if (!CanShowOnMap(order)) return false;

        LocationTarget = order;
        LocationPoint = order.DeliveryPoint is { } p && DeliveryZoneGeometry.IsValid(p) ? p : null;
        LocationNotFound = false;
        IsFindingLocation = false;
        return true;
    }

    /// <summary>Geocodes the card's address when no pin is known yet — the answer sharpens
    /// the card, it never decides it.</summary>
    public async Task FindLocationAsync()
    {
        OnlineOrderDto? target = LocationTarget;
        // Nothing to look up without an address, and nothing to do when a pin is already known.
        if (target is not { Address: { } address } || LocationPoint is not null) return;

        // Without configure rights no geocoding is tried; the card goes straight to "not found"
        // and shows the address only.
        if (!Access.CanConfigure)
        {
            LocationNotFound = true;
            return;
        }

        IsFindingLocation = true;
        GeoPoint? found = null;
        try
        {
            // Against the order's own address, not the customer's saved one.
            ApiResult<GeocodeAddressDto> result = await _api.GeocodeAsync(new GeocodeAddressRequest(
                address.Street, address.HouseNumber, address.PostalCode, address.City, null));

            if (result.IsSuccess && result.Data?.Point is { } point && DeliveryZoneGeometry.IsValid(point))
                found = point;
        }
        catch { /* a net that refuses the call leaves the street address shown */ }
        finally
        {
            IsFindingLocation = false;
        }

        // Nobody took the card to another order while it searched.
        if (LocationTarget?.Id != target.Id) return;

        LocationPoint = found;
        LocationNotFound = found is null;
    }

    public void CloseLocation()
    {
        // Closing clears this device's position and the cached road too, so the next box starts
        // fresh.
        LocationTarget = null;
        LocationPoint = null;
        LocationNotFound = false;
        IsMyLocationOff = false;
        _myLocation = null;
        _locationRoad = null;
        _locationRoadKey = null;
        LocationRoadUnavailable = false;
    }

    public string? LocationPlaceLink => LocationTarget is { } o ? MapLink.For(LocationPoint, o.Address) : null;

    /// <summary>Off when no position arrived; a valid one becomes where the box rides from.</summary>
    public void SetMyLocationFound(GeoPoint? at)
    {
        IsMyLocationOff = at is null;
        // An invalid position marks location as available but is not used as a start.
        if (at is { } p && DeliveryZoneGeometry.IsValid(p)) _myLocation = p;
    }

    /// <summary>What the open box rides from — the device, then the courier, then the venue.</summary>
    public GeoPoint? LocationRoadStart => _myLocation ?? CourierPosition ?? VenueLocation;

    public bool LocationRoadStartsAtDevice => _myLocation is not null || CourierPosition is not null;

    /// <summary>The road from the start to the pinned point, while it still matches them.</summary>
    public IReadOnlyList<GeoPoint>? LocationRoad =>
        _locationRoad is { Status: CourierRouteStatus.Found, Path: var path } && _locationRoadKey == LocationRoadKey() ? path : null;

    private string? LocationRoadKey()
    {
        if (LocationTarget is not { } o || LocationPoint is not { } to || LocationRoadStart is not { } from) return null;

        // Coordinates in the key are rounded to five decimals, so jitter below that does not
        // trigger a new road request.
        return $"{o.Id}:{TravelMode}:{from.Lat:F5},{from.Lng:F5}:{to.Lat:F5},{to.Lng:F5}";
    }

    /// <summary>Asks for the ride once per open box — plain A→B, nothing to plan.</summary>
    public async Task UpdateLocationRoadAsync()
    {
        // One request at a time, and none while the stored road already matches the key.
        if (IsLoadingLocationRoad || LocationRoadKey() is not { } key || key == _locationRoadKey) return;

        GeoPoint from = LocationRoadStart!;
        GeoPoint to = LocationPoint!;
        // Start and target under a metre apart need no road.
        if (DeliveryZoneGeometry.DistanceMeters(from, to) < 1) return;

        Guid openedFor = LocationTarget!.Id;
        IsLoadingLocationRoad = true;

        CourierRouteDto road;
        try
        {
            ApiResult<CourierRouteDto> result = await _api.GetCourierRouteAsync(new CourierRouteRequest(
                TravelMode, [from, to]));
            road = result is { IsSuccess: true, Data: { } data } ? data
                : new CourierRouteDto(CourierRouteStatus.Unavailable, [], []);
        }
        catch (Exception)
        {
            road = new CourierRouteDto(CourierRouteStatus.Unavailable, [], []);
        }
        finally
        {
            IsLoadingLocationRoad = false;
        }

        // The box may have been closed or moved to another order during the await; the answer is
        // then discarded.
        if (LocationTarget?.Id != openedFor) return;

        _locationRoad = road;
        _locationRoadKey = key;
        LocationRoadUnavailable = road.Status != CourierRouteStatus.Found;

        OnPropertyChanged(nameof(LocationRoad));
    }

    public void SetCourierPosition(GeoPoint position, double? headingDegrees)
    {
        // An invalid position is ignored whole, leaving the last good one in place.
        if (!DeliveryZoneGeometry.IsValid(position)) return;

        IsLocationUnavailable = false;
        // A missing, NaN or infinite heading is stored as null.
        CourierHeading = headingDegrees is { } degrees && double.IsFinite(degrees) ? degrees : null;
        CourierPosition = position;

        // The first courier position replans the stops from where the courier is.
        if (!_routePlannedFromCourier)
            PlanRoute();

        NotifyRoute();
    }

    public void SetLocationUnavailable()
    {
        IsLocationUnavailable = true;
        NotifyRoute();
    }

    public void RecalculateRoute()
    {
        PlanRoute();
        // Clearing the key and failure flag makes the next UpdateRoadAsync fetch at once,
        // bypassing both intervals.
        _roadStopsKey = null;
        _roadFailed = false;
        NotifyRoute();
    }

    private void SyncRoute()
    {
        // Keeps the planned order in step with the current placed drives.
        HashSet<Guid> placed = PlacedStops().Select(s => s.Id).ToHashSet();

        // Newly placed delivery: insert it where it fits.
        if (placed.Any(id => !_routeOrder.Contains(id)))
            PlanRoute();
        else
            _routeOrder.RemoveAll(id => !placed.Contains(id));

        // The drive left, so did its sheet.
        if (RouteDetailId is { } open && MyDeliveries.All(o => o.Id != open))
            RouteDetailId = null;
    }

    private void PlanRoute()
    {
        List<RouteStop> stops = PlacedStops();
        GeoPoint? start = RouteStart;

        // With no start or no stops the plan is emptied.
        if (start is null || stops.Count == 0)
        {
            _routeOrder = [];
            return;
        }

        _routeOrder = CourierRoute.Plan(
            start,
            CourierPosition is null ? null : CourierHeading,
            stops,
            DateTime.UtcNow,
            TravelMode).Select(p => p.Id).ToList();
        // Remembers whether this plan started from the courier, so the first position that arrives
        // replans once.
        _routePlannedFromCourier = CourierPosition is not null;
        // Bumped on every replan so the view can tell a new plan from a refresh.
        RoutePlanVersion++;
    }

    private List<RouteStop> PlacedStops() => MyDeliveries
        .Select(ToStop)
        .OfType<RouteStop>()
        .ToList();

    /// <summary>The promised hour, or null — the requested time, else the estimate plus the
    /// delivery time when both are known.</summary>
    public static DateTime? PromisedAt(OnlineOrderDto o) =>
        o.RequestedFor ?? (o.EstimatedReadyAt is { } ready && o.DeliveryMinutes is { } minutes ? ready.AddMinutes(minutes) : null);

    private static RouteStop? ToStop(OnlineOrderDto o)
    {
        // Drives without valid coordinates get no stop; they are listed below the map instead.
        if (o.DeliveryPoint is not { } point || !DeliveryZoneGeometry.IsValid(point)) return null;

        return new RouteStop(o.Id, point, PromisedAt(o));
    }

    private void NotifyRoute()
    {
        OnPropertyChanged(nameof(RouteStart));
        OnPropertyChanged(nameof(RouteStops));
        OnPropertyChanged(nameof(UnplacedDeliveries));
        OnPropertyChanged(nameof(RouteLink));
        OnPropertyChanged(nameof(RouteLinkIsPartial));
        OnPropertyChanged(nameof(RouteDetail));
        OnPropertyChanged(nameof(TravelMode));
        OnPropertyChanged(nameof(RoadPath));
        OnPropertyChanged(nameof(IsRoadUnavailable));
        OnPropertyChanged(nameof(CourierPins));
        OnPropertyChanged(nameof(CourierLegend));
        OnPropertyChanged(nameof(UnplacedCourierDeliveries));
    }

    public static IReadOnlyList<CourierTravelMode> TravelModes { get; } =
        [CourierTravelMode.Car, CourierTravelMode.Bike];

    public CourierTravelMode TravelMode => _modules.CourierTravelMode;

    /// <summary>Saved per organization; the route is replanned at once.</summary>
    public async Task SetTravelModeAsync(CourierTravelMode mode)
    {
        // An undefined enum value, for example one cast from an int, is ignored.
        if (mode == TravelMode || !Enum.IsDefined(mode)) return;

        // The save starts first, but the mode is read from the modules, so the screen replans
        // right away and the save is awaited last.
        Task<bool> saved = _modules.SaveCourierTravelModeAsync(_settings, mode);
        OnPropertyChanged(nameof(TravelMode));
        RecalculateRoute();
        await saved;
    }

    /// <summary>How soon a known road is asked for again once its start has moved far enough.</summary>
    public static readonly TimeSpan RoadRefreshInterval = TimeSpan.FromMinutes(3);

    /// <summary>A route the server could not give is not retried for this long, however many
    /// refreshes a minute fires — a missing service must not turn into an api call every ten
    /// seconds.</summary>
    public static readonly TimeSpan RoadRetryInterval = TimeSpan.FromSeconds(20);

    /// <summary>
    /// A road is used only while it was fetched for the current stops and mode.
    /// </summary>
    private CourierRouteDto? CurrentRoad => _road is { Status: CourierRouteStatus.Found } road
        && _roadStopsKey == StopsKey() ? road : null;

    public IReadOnlyList<GeoPoint>? RoadPath => CurrentRoad?.Path;

    /// <summary>The stops exist but the server gave no road for them — say so, rather than
    /// pretending the straight line is a drive.</summary>
    public bool IsRoadUnavailable =>
        _road is { Status: not CourierRouteStatus.Found } && _roadStopsKey == StopsKey() && !IsLoadingRoad;

    [ObservableProperty] private GeoPoint? _courierPosition;
    [ObservableProperty] private double? _courierHeading;
    [ObservableProperty] private bool _isLocationUnavailable;
    private bool _routePlannedFromCourier;

    [ObservableProperty] private bool _isLoadingRoad;
    private CourierRouteDto? _road;
    private string? _roadStopsKey;
    private GeoPoint? _roadStart;
    private DateTime _roadFetchedAt;
    private bool _roadFromCourier;
    private bool _roadFailed;
    public int RoutePlanVersion { get; private set; }

    public const double RoadRefreshMeters = 300;

    /// <summary>The drive whose detail sheet is open.</summary>
    [ObservableProperty] private Guid? _routeDetailId;

    /// <summary>The box's target — open while it is set; opening another order switches it there.</summary>
    [ObservableProperty] private OnlineOrderDto? _locationTarget;
    [ObservableProperty] private GeoPoint? _locationPoint;
    [ObservableProperty] private bool _isFindingLocation;
    [ObservableProperty] private bool _locationNotFound;

    /// <summary>Location access was refused — said in the route box, where the waiting is;
    /// the office's own pin for the delivery works without it.</summary>
    [ObservableProperty] private bool _isMyLocationOff;

    /// <summary>This device's own position, once it has reported a valid one.</summary>
    private GeoPoint? _myLocation;

    /// <summary>The pinned point's ride: from the start to the doorstep.</summary>
    private CourierRouteDto? _locationRoad;
    private string? _locationRoadKey;
    [ObservableProperty] private bool _locationRoadUnavailable;
    [ObservableProperty] private bool _isLoadingLocationRoad;

    partial void OnOrdersChanged(List<OnlineOrderDto> value)
    {
        // The badge session is begun on every list change before the badge is fed.
        if (_profile.CurrentUser is { } user)
            _badge.BeginSession(user.Id, user.OrganizationId);

        _badge.SetFrom(value, IsCourierOnly);
        // Expansion and route sync run before the blanket notification, so the views read their
        // final state.
        ExpandNewRejections(value);
        SyncRoute();
        // An empty property name refreshes every binding, including the computed lanes and counts.
        OnPropertyChanged(string.Empty);
    }

    partial void OnTabChanged(OnlineQueueTab value) => OnPropertyChanged(string.Empty);

    partial void OnShowLaterOnlyChanged(bool value) => OnPropertyChanged(string.Empty);

    partial void OnAcceptTargetChanged(OnlineOrderDto? value) => OnPropertyChanged(nameof(AcceptKitchenStart));

    /// <summary>
    /// Values typed outside 1..600 are written back clamped. The reassignment fires this handler
    /// once more with an in-range value and stops.
    /// </summary>
    partial void OnPrepMinutesChanged(int value)
    {
        int clamped = Math.Clamp(value, MinPrepMinutes, MaxPrepMinutes);
        if (clamped != value) PrepMinutes = clamped;
    }

    partial void OnIsSubmittingChanged(bool value)
    {
        OnPropertyChanged(nameof(CanSaveEdit));
        OnPropertyChanged(nameof(CanSendOut));
        OnPropertyChanged(nameof(CanConfirmNotCollected));
    }

    partial void OnRejectTargetChanged(OnlineOrderDto? value) => OnPropertyChanged(nameof(RejectReasons));

    partial void OnNotCollectedTargetChanged(OnlineOrderDto? value) => NotifyNotCollected();

    partial void OnNotCollectedRefundChanged(OnlineNoShowRefund value) => NotifyNotCollected();

    partial void OnPartialRefundAmountChanged(decimal? value) => NotifyNotCollected();

    partial void OnCollectTargetChanged(OnlineOrderDto? value) => OnPropertyChanged(nameof(CollectAmount));

    partial void OnSendOutTargetChanged(OnlineOrderDto? value) => OnPropertyChanged(nameof(CanSendOut));

    partial void OnCouriersChanged(List<CourierDto> value)
    {
        OnPropertyChanged(nameof(AvailableCouriers));
        OnPropertyChanged(nameof(OtherCouriers));
    }

    partial void OnSelectedCourierIdChanged(Guid? value) => OnPropertyChanged(nameof(CanSendOut));

    partial void OnMenuSearchChanged(string value) => OnPropertyChanged(nameof(MenuMatches));

    partial void OnRouteDetailIdChanged(Guid? value) => OnPropertyChanged(nameof(RouteDetail));

    /// <summary>One line of the order being edited, with the quantity the staff set.</summary>
    public sealed partial class EditLine : ObservableObject
    {
        private readonly bool _inKitchen;

        [ObservableProperty] private int _quantity;

        public EditLine(OnlineOrderLineDto line, bool inKitchen)
        {
            _inKitchen = inKitchen;
            Line = line;
            _quantity = line.Quantity;
        }

        public OnlineOrderLineDto Line { get; }

        /// <summary>A delivery fee never changes here; once the kitchen has the order, only
        /// lines not yet started or rejected do.</summary>
        public bool IsLocked => Line.IsDeliveryFee
            || _inKitchen && Line.Status != OrderItemStatus.Pending && Line.Status != OrderItemStatus.Rejected;

        public bool IsRejected => Line.Status == OrderItemStatus.Rejected;

        /// <summary>
        /// A rejected line in the kitchen can go back up only to its original quantity.
        /// </summary>
        public bool CanIncrease => !IsLocked && (!_inKitchen || !IsRejected || Quantity < Line.Quantity);

        /// <summary>
        /// Unit price is derived from the line total. Example: 3 for 12.00 → 4.00 each, so 2 →
        /// 8.00. A zero original quantity gives 0 and avoids dividing by zero.
        /// </summary>
        public decimal Total => Line.Quantity == 0 ? 0m : Line.LineTotal / Line.Quantity * Quantity;
    }

    /// <summary>A menu item added to the order being edited.</summary>
    public sealed record EditAddition(PublicMenuItemDto Item, PublicMenuVariantDto? Variant, int Quantity)
    {
        /// <summary>
        /// The variant price wins over the item price when a variant is chosen.
        /// </summary>
        public decimal Total => (Variant?.Price ?? Item.Price) * Quantity;
    }
}
