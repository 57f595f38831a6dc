using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Core.ViewModels.Delivery;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Delivery;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Delivery;

public partial class DeliveryOrdersViewModel : ObservableObject
{
    /// <summary>How far back the closed lane looks.</summary>
    public static readonly TimeSpan DoneWindow = TimeSpan.FromHours(24);

    private readonly DeliveryService _delivery;
    private readonly IProfileService _profile;
    private readonly ModuleService _modules;
    /// <summary>
    /// Ids of orders with an action currently awaiting the server.
    /// </summary>
    private readonly HashSet<Guid> _busy = new();

    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty] private string? _error;
    [ObservableProperty] private string? _actionError;
    [ObservableProperty] private List<DeliveryOrderDto> _orders = new();
    [ObservableProperty] private DeliveryQueueTab _tab;

    // The reject-or-cancel reason sheet, awaiting its answer.
    [ObservableProperty] private DeliveryOrderDto? _reasonTarget;
    [ObservableProperty] private DeliveryOrderAction _reasonAction = DeliveryOrderAction.Reject;
    [ObservableProperty] private DeliveryRejectReason _reason = DeliveryRejectReason.TooBusy;
    [ObservableProperty] private string _reasonNote = string.Empty;
    [ObservableProperty] private bool _isSubmittingReason;

    // Everything but Done: the whole open queue, every time.
    private static readonly DeliveryOrderStatus[] OpenStatuses =
        Enum.GetValues<DeliveryOrderStatus>().Where(s => s.IsOpen()).ToArray();

    public DeliveryOrdersViewModel(DeliveryService delivery, IProfileService profile, ModuleService modules)
    {
        _delivery = delivery;
        _profile = profile;
        _modules = modules;
    }

    // ----- gating ----- //

    public bool IsLoggedIn => _profile.IsLoggedIn;

    /// <summary>The module is on AND the profile's role carries delivery.view.</summary>
    public bool CanView => _modules.IsDeliveryEnabled && _profile.HasPermission(Permission.ManageDeliveryOrders);

    /// <summary>The widget settings live in the restaurant's admin, not the POS.</summary>
    public bool CanManageIntegrations => _profile.HasPermission(Permission.ManageDeliveryIntegrations);

    // ----- data ----- //

    /// <summary>Every lane, loaded together: the POS shows all counts at once.</summary>
    public async Task LoadAsync()
    {
        IsLoading = true;
        Error = null;

        var openTask = _delivery.GetOrdersAsync(statuses: OpenStatuses);
        var attentionTask = _delivery.GetOrdersAsync(needsAttention: true);
        // The window is relative to now. At 14:00 UTC it reaches back to 14:00 UTC the previous
        // day.
        var recentTask = _delivery.GetOrdersAsync(since: DateTime.UtcNow - DoneWindow);
        // The three reads run concurrently, so the load waits only for the slowest of them.
        await Task.WhenAll(openTask, attentionTask, recentTask);

        var open = openTask.Result;
        var attention = attentionTask.Result;
        var recent = recentTask.Result;

        // The lanes are replaced only when all three reads succeed. Otherwise the previous Orders
        // stay on screen and the first failing message is shown. DistinctBy keeps the first copy,
        // so an open row wins over the same order from the attention or recent results.
        if (open.IsSuccess && attention.IsSuccess && recent.IsSuccess)
            Orders = (open.Data ?? new())
                .Concat(attention.Data ?? new())
                .Concat(recent.Data ?? new())
                .DistinctBy(o => o.Id)
                .ToList();
        else
            Error = open.ErrorMessage ?? attention.ErrorMessage ?? recent.ErrorMessage;

        IsLoading = false;
    }

    /// <summary>
    /// The live feed saw a change. Re-reads the one order, because the row that came in on a push
    /// carries nulls in the fields the bar didn't send.
    /// </summary>
    /// <returns>True when this is a brand-new online order the cashier should start ringing.</returns>
    public async Task<bool> OnOrderChangedAsync(Guid orderId)
    {
        var r = await _delivery.GetOrderAsync(orderId);
        if (!r.IsSuccess || r.Data is null) return false;

        // Works on a copy and reassigns it. Mutating the same list instance would leave the
        // reference unchanged, so no change notification would fire.
        var list = Orders.ToList();
        var i = list.FindIndex(o => o.Id == orderId);
        var isNew = i < 0;
        if (isNew) list.Add(r.Data);
        else list[i] = r.Data;
        Orders = list;

        // Rings only for an order not already in the list that lands in the New lane. An update to
        // a known order, or a new order that arrives already flagged as a problem, stays silent.
        return isNew && LaneOf(r.Data) == DeliveryQueueTab.New;
    }

    /// <summary>
    /// The lane an order paints in. Problems is about trouble, not about being open, so a refund
    /// still pending takes priority over "Done".
    /// </summary>
    public static DeliveryQueueTab LaneOf(DeliveryOrderDto order)
    {
        // Trouble flags outrank status, so even a finished order with a refund pending shows under
        // Problems.
        if (order.NeedsRefund || order.NeedsPosAttention) return DeliveryQueueTab.Problems;

        return order.Status switch
        {
            DeliveryOrderStatus.Received or DeliveryOrderStatus.AwaitingAcceptance => DeliveryQueueTab.New,
            DeliveryOrderStatus.Accepted or DeliveryOrderStatus.Ready
                or DeliveryOrderStatus.Preparing or DeliveryOrderStatus.PickedUp => DeliveryQueueTab.InProgress,
            DeliveryOrderStatus.Failed => DeliveryQueueTab.Problems,
            _ => DeliveryQueueTab.Done,
        };
    }

    public List<DeliveryOrderDto> VisibleOrders => OrdersIn(Tab);

    public int CountOf(DeliveryQueueTab tab) => OrdersIn(tab).Count;

    private List<DeliveryOrderDto> OrdersIn(DeliveryQueueTab tab)
    {
        var ofLane = Orders.Where(o => LaneOf(o) == tab);
        // In the New lane the nearest deadline comes first, and orders without a deadline sort
        // last through MaxValue. Ties go to the oldest received.
        return (tab == DeliveryQueueTab.New
                ? ofLane.OrderBy(o => o.AcceptBy ?? DateTime.MaxValue).ThenBy(o => o.ReceivedAt)
                : ofLane.OrderByDescending(o => o.ReceivedAt))   // newest first
            .ToList();
    }

    /// <summary>
    /// The countdown the card paints. Null once the answer is moot: no deadline yet, or the bar
    /// already took the order whoever owns it.
    /// </summary>
    public static TimeSpan? TimeToAccept(DeliveryOrderDto order, DateTime utcNow) =>
        order.Status is DeliveryOrderStatus.Received or DeliveryOrderStatus.AwaitingAcceptance
            && order.AcceptBy is { } deadline
                ? DateTime.SpecifyKind(deadline, DateTimeKind.Utc) - utcNow
                : null;

    public bool IsBusy(Guid orderId) => _busy.Contains(orderId);

    /// <summary>The visible lane and every count follow the orders list.</summary>
    private void NotifyLanes()
    {
        OnPropertyChanged(nameof(VisibleOrders));
        // An empty name refreshes every binding, including the per-lane counts that go through
        // CountOf, which has no property of its own.
        OnPropertyChanged(string.Empty);
    }

    partial void OnOrdersChanged(List<DeliveryOrderDto> value) => NotifyLanes();

    partial void OnTabChanged(DeliveryQueueTab value) => OnPropertyChanged(nameof(VisibleOrders));

    /// <returns>True when the action landed and the order is back in sync.</returns>
    public async Task<bool> ActAsync(
        Guid orderId, DeliveryOrderAction action,
        DeliveryRejectReason? reason = null, string? note = null)
    {
        // Add returns false when the id is already in flight, so a second tap is refused before
        // any request goes out. The id is released after the call, whether it succeeded or failed.
        if (!_busy.Add(orderId)) return false;     // a double tap would double-fire
        ActionError = null;
        // An empty property name tells bindings that everything changed, so IsBusy-based button
        // states re-read immediately.
        OnPropertyChanged(string.Empty);           // the card's buttons grey out now

        var r = await _delivery.ActAsync(orderId, action, reason, note);
        _busy.Remove(orderId);

        if (r.IsSuccess && r.Data is not null)
        {
            var list = Orders.ToList();
            var i = list.FindIndex(o => o.Id == orderId);
            // If the order has left the list in the meantime, the returned row is not re-added.
            // The list is still reassigned, which triggers a refresh.
            if (i >= 0) list[i] = r.Data;
            Orders = list;                          // re-sorts AND moves it to the right lane
            return true;
        }

        ActionError = r.ErrorMessage;
        OnPropertyChanged(string.Empty);
        return false;
    }

    // ----- the reject / cancel reason sheet ----- //

    /// <summary>The fixed vocabulary, in screen order.</summary>
    public static IReadOnlyList<DeliveryRejectReason> Reasons { get; } = Enum.GetValues<DeliveryRejectReason>();

    /// <summary>
    /// Opens the sheet. Nothing is sent to the platform until it is confirmed, so backing out is
    /// free.
    /// </summary>
    public void BeginReason(DeliveryOrderDto order, DeliveryOrderAction action)
    {
        // Reject and Cancel are the only actions that take a reason. Anything else throws before
        // any sheet state changes.
        if (action is not (DeliveryOrderAction.Reject or DeliveryOrderAction.Cancel))
            throw new ArgumentOutOfRangeException(nameof(action), action,
                "Only reject and cancel take a reason.");

        ReasonTarget = order;
        ReasonAction = action;
        // Each opening resets the reason and note, so a previous order's answer never carries
        // over.
        Reason = DeliveryRejectReason.TooBusy;
        ReasonNote = string.Empty;
        ActionError = null;
    }

    /// <returns>True when the bar confirmed; false for a bounce, which stays on the sheet.</returns>
    public async Task<bool> ConfirmReasonAsync()
    {
        // Confirming with no sheet open does nothing.
        if (ReasonTarget is null) return false;

        IsSubmittingReason = true;
        // A blank or whitespace note is sent as null. Otherwise it is trimmed, so "  late  "
        // becomes "late".
        var ok = await ActAsync(ReasonTarget.Id, ReasonAction, Reason,
            string.IsNullOrWhiteSpace(ReasonNote) ? null : ReasonNote.Trim());
        IsSubmittingReason = false;

        // On failure the target stays set, so the sheet remains open with ActionError for a retry.
        if (ok) ReasonTarget = null;
        return ok;
    }

    public void CancelReason() => ReasonTarget = null;
}
