using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Printer;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.TMS;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services.Sync;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.Services.Offline;
using DraneTro.Core.Services.OnlineOrdering;
using CommunityToolkit.Mvvm.ComponentModel;
namespace DraneTro.Core.ViewModels;

/// <summary>
/// Load, refresh and state queries for the active-orders list. Split out of
/// OrdersActiveViewModel — behaviour unchanged.
/// </summary>
public partial class OrdersActiveViewModel : ObservableObject
{
    public async Task InitializeAsync()
    {
        // The org's module list decides which of the optional loads below run.
        await _modules.EnsureOrgLoadedAsync(_orgService);

        // Floor map (table → hall).
        if (_modules.IsAllowedBySubscription("module.tables"))
            LoadFloorMapAsync();

        if (_modules.IsAllowedBySubscription("module.discounts"))
            LoadCardsAsync();

        var load = LoadDataAsync();
        var vouchTask = _voucherService.GetAllAsync();
        var usersTask = _userService.GetAllAsync();
        // Orders, coupons and users load in parallel. A failed coupon or user fetch keeps the
        // current value.
        await Task.WhenAll(load, vouchTask, usersTask);

        if (vouchTask.Result.IsSuccess)
            AllVouchers = vouchTask.Result.Data ?? [];
        if (usersTask.Result.IsSuccess && usersTask.Result.Data != null)
            StaffUsers = CreatorFilter.SelectableStaff(usersTask.Result.Data, _profile.CurrentUser?.Id);
    }

    /// <summary>
    /// Payment-dialog initializer: a payment opened straight from the list needs
    /// the org's module flags and the discount cards.
    /// </summary>
    public async Task InitializeForPaymentAsync()
    {
        await _modules.EnsureOrgLoadedAsync(_orgService);
        if (_modules.IsAllowedBySubscription("module.discounts"))
            await LoadCardsAsync();
    }

    private async Task LoadCardsAsync()
    {
        try
        {
            var list = await _discountCards.GetAsync();
            // A null list keeps the cards already loaded. A new list regroups, because card
            // discounts change displayed totals.
            if (list is null) return;               // nothing available: keep what loaded
            AllCards = list;
            ActiveCards = list.Where(c => c.IsActive).ToList();
            RaiseGroupsChanged();
        }
        catch { /* non-critical: keep the cards already loaded */ }
    }

    public async Task LoadFloorMapAsync()
    {
        try
        {
            var layout = await _tableLayout.GetAsync();
            if (layout is null) return;
            _tableFloorMap = layout.FloorPlans
                .SelectMany(p => p.Tables.Select(t => (t.Id, p.Name)))
                .ToDictionary(x => x.Id, x => x.Name);
            RaiseGroupsChanged();
        }
        catch { /* non-critical: chips just skip the floor part */ }
    }

    private bool _hasLoaded;

    public async Task LoadDataAsync()
    {
        // Only the first load shows the spinner; later reloads keep the list on screen.
        var firstLoad = !_hasLoaded;
        if (firstLoad)
        {
            IsLoading = true;
            Error = null;
        }

        // The queue is re-read before the server fetch.
        await LoadQueuedAsync();
        var result = await FetchOrdersAsync();
        // The first successful load drops a prior failure's message; a failed
        // first load is surfaced only when there is no queue to show.
        if (result.IsSuccess)
        {
            _hasLoaded = true;
            Error = null;
        }
        else if (firstLoad && _queued.Count == 0)
            Error = result.ErrorMessage;

        IsLoading = false;
        ClearMissingSelection();
        RaiseGroupsChanged();
    }

    private async Task<ApiResult<List<OrderDto>>> FetchOrdersAsync()
    {
        // Ticket taken before the awaited read, so a newer read always outranks it.
        var ticket = ++_readTicket;
        // Any splice landing while the read is in flight makes this result stale.
        var spliceAtStart = _spliceVersion;
        // Bulk fetch: grouping and filtering are done client-side.
        var result = await _orderService.GetActiveAsync(BusinessDayStart());
        if (result.IsSuccess && spliceAtStart == _spliceVersion && ticket > _appliedTicket)
        {
            _appliedTicket = ticket;
            _orders = result.Data ?? [];
        }
        return result;
    }

    private void SpliceAndRefresh(OrderDto? updated)
    {
        // A null result from WithOrder means nothing is spliced and no version bump happens; the
        // background refresh below runs anyway.
        if (updated is not null && ActiveOrderList.WithOrder(_orders, updated) is { } spliced)
        {
            // The bump makes any read already in flight discard its older list.
            _spliceVersion++;
            _orders = spliced;
            ClearMissingSelection();
            RaiseGroupsChanged();
        }
        // Then reconcile with the server's full list in the background.
        _ = RefreshQuietlyAsync();
    }

    private async Task RefreshQuietlyAsync()
    {
        // Errors are swallowed because this runs unobserved; the screen keeps the last list.
        try { if ((await FetchOrdersAsync()).IsSuccess) { ClearMissingSelection(); RaiseGroupsChanged(); } } catch { }
    }

    private void ClearMissingSelection()
    {
        // The selection is dropped when filtering or a reload has removed its group.
        if (SelectedGroupKey is not null && Groups.All(g => g.Key != SelectedGroupKey))
            SelectedGroupKey = null;
    }

    // ── Server calls ─────────────────────────────────────────────────────────────

    // Business day = current UTC calendar date.
    private static DateTime BusinessDayStart()
        => DateTime.UtcNow.Date;
}
