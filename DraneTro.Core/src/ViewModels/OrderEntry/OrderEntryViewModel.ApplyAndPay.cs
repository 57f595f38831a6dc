namespace DraneTro.Core.ViewModels.OrderEntry;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Api.Core;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Contracts.Printer;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services.Printing;
using DraneTro.Core.ViewModels.Crm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


public partial class OrderEntryViewModel : ObservableObject
{
    [RelayCommand]
    private async Task ApplyOrder()
    {
        if (Lines.Count == 0 || IsSubmitting || !IsApplyVisible || IsPreviewMode) return;

        if (AsksCourierTender)
        {
            IReadOnlyList<OnlinePaymentChoice> choices =
                CourierTender.Choices(_modules.EnabledPaymentMethods);
            // No enabled tender a courier can collect means the order is not sent.
            if (choices.Count == 0)
            {
                SubmitError = _localization["orders.courierTender.none"];
                return;
            }
            // When no question is needed, the first choice goes out without asking.
            if (CourierTender.NeedsAsking(choices)) { OpenCourierTenderPicker(choices); return; }
            await ApplyAsync(choices[0]);
            return;
        }

        await ApplyAsync(null);
    }

    /// <summary>Sending is offered outside preview; paying also needs an order type paid here.</summary>
    public bool IsApplyVisible => !IsPreviewMode;

    public bool IsPayVisible => !IsPreviewMode && !PaysInQueue;

    /// <summary>A check with lines, its client in place and nothing being sent can go out.</summary>
    public bool CanApply => IsApplyVisible && HasLines && !IsSubmitting && ClientReady;

    public bool CanPay => IsPayVisible && HasLines && !IsSubmitting && ClientReady;

    /// <summary>True when the chosen order type asks which tender the courier collects.</summary>
    public bool AsksCourierTender => ChosenType is { } type && OrderTypeRules.AsksCourierTender(type);

    /// <summary>
    /// Offered but not preselected is drawn as an outline, so at most one of the two is lit.
    /// </summary>
    public bool IsCourierCashOutline => IsCourierCashOffered && !IsCourierCashPreselected;

    public bool IsCourierCardOutline => IsCourierCardOffered && !IsCourierCardPreselected;

    /// <summary>
    /// Shows the cash-or-card question, lighting up whichever of the two give the situation away
    /// when there is one to light up.
    /// </summary>
    private void OpenCourierTenderPicker(IReadOnlyList<OnlinePaymentChoice> choices)
    {
        OnlinePaymentChoice? lit = CourierTender.Preselected(choices, _lastCourierTender);
        IsCourierCashOffered = choices.Contains(OnlinePaymentChoice.Cash);
        IsCourierCardOffered = choices.Contains(OnlinePaymentChoice.Card);
        IsCourierCashPreselected = lit == OnlinePaymentChoice.Cash;
        IsCourierCardPreselected = lit == OnlinePaymentChoice.Card;
        CourierTenderPickerOpen = true;
    }

    [RelayCommand]
    private void CloseCourierTenderPicker() => CourierTenderPickerOpen = false;

    [RelayCommand]
    private Task ChooseCourierCash() => ChooseCourierTenderAsync(OnlinePaymentChoice.Cash);

    [RelayCommand]
    private Task ChooseCourierCard() => ChooseCourierTenderAsync(OnlinePaymentChoice.Card);

    private async Task ChooseCourierTenderAsync(OnlinePaymentChoice tender)
    {
        // The picker closes before the send, so a second tap on it cannot start another choice.
        CourierTenderPickerOpen = false;
        await ApplyAsync(tender);
    }

    public async Task ApplyAsync(OnlinePaymentChoice? courierTender)
    {
        // Repeats the guard of ApplyOrder because this method is public and can be called
        // directly.
        if (Lines.Count == 0 || IsSubmitting || !IsApplyVisible || IsPreviewMode) return;
        // Remembered before the submit, win or lose: the next one the cashier sends opens on it.
        if (courierTender is { } chosen) _lastCourierTender = chosen;
        // Read by SubmitCheckAsync and BuildCreateRequest during this send. The finally clears it
        // so a later send without a choice cannot pick it up.
        _courierTender = courierTender;
        try
        {
            await ApplyCheckAsync();
        }
        finally
        {
            _courierTender = null;
        }
    }

    private async Task ApplyCheckAsync()
    {
        IsSubmitting  = true;
        SubmitError   = null;
        WarnIfShort();

        // The name is read before settling, which may finish tabs and change the active one.
        string? checkName = IsMultiCheckVisible ? ActiveTabName : null;

        if (!await SettleUnreleasedOrderAsync())
        {
            IsSubmitting = false;
            return;
        }

        var request           = BuildCreateRequest(Lines, checkName);
        PrecheckTake taken    = await TakePrecheckOrderAsync(request);
        if (!taken.Proceed)
        {
            IsSubmitting = false;
            return;
        }

        // Captured before the await because the active tab can change while the check is being
        // sent.
        Guid sentTabId         = _activeTabId;
        CheckSubmitOutcome res = await SubmitCheckAsync(Lines, checkName, taken);
        IsSubmitting           = false;
        if (!res.Succeeded) return;

        // A local number means the check was queued offline, not sent.
        if (res.LocalNumber is { } number) AnnounceQueued(res, number, payLater: false);
        await ShowSentCheckAsync(sentTabId, res.OrderId);
    }

    [RelayCommand]
    private async Task Pay()
    {
        if (Lines.Count == 0 || IsSubmitting || IsPreviewMode) return;
        IsSubmitting = true;
        SubmitError  = null;
        WarnIfShort();

        // The active tab is saved before its lines are built into the request.
        if (IsMultiCheckVisible) SnapshotActiveTab();

        var request = BuildCreateRequest(Lines, IsMultiCheckVisible ? ActiveTabName : null);

        if (!await SettleUnreleasedOrderAsync())
        {
            IsSubmitting = false;
            return;
        }

        Guid payingTabId      = _activeTabId;
        PrecheckTake held     = await TakePrecheckOrderAsync(request);
        if (!held.Proceed)
        {
            IsSubmitting = false;
            return;
        }
        // The key is added after the precheck take, so the same keyed request is what is queued
        // offline when creation fails below.
        request               = WithRequestKey(request);
        ApiResult<OrderDto> created = held.Order is { } booked
            ? ApiResult<OrderDto>.Success(booked)
            : await CreateWithinBudgetAsync(request);

        if (!created.IsSuccess || created.Data is null)
        {
            // Only an unavailable server with offline queueing on leads to queueing. Every other
            // failure is shown as an error.
            if (_outbox.IsEnabled && created.ErrorCode == ErrorCode.NetworkUnreachable)
            {
                CheckSubmitOutcome queued = await CheckAndSubmitAsync(request);
                IsSubmitting = false;
                if (queued.LocalNumber is { } n)
                {
                    AnnounceQueued(queued, n, payLater: true);
                    // No order id exists for a queued check.
                    await ShowSentCheckAsync(payingTabId, null);
                }
                return;
            }
            SubmitError = created.ErrorMessage;
            IsSubmitting = false;
            return;
        }

        _payingOrder = created.Data;
        _payingTabId = payingTabId;
        // The draft is saved while _payingOrder is set, before handing over to payment.
        SaveDraft();

        try
        {
            bool paid;
            try
            {
                paid = await _navigator.PayAsync(created.Data.Id);
            }
            catch (Exception ex)
            {
                // A thrown payment counts as unpaid, so the order is still released or put back on
                // hold.
                SubmitError = ex.Message;
                paid        = false;
            }

            // Cleared before the release, so that a late SubmitForPaymentAsync for this order
            // cannot print its tickets. The finally clears it again when PayAsync or the release
            // throws.
            _payingOrder = null;

            if (paid)
            {
                await ShowSentCheckAsync(payingTabId, created.Data.Id);
            }
            else
            {
                await ReleaseUnpaidOrderAsync(created.Data.Id, payingTabId, held);
            }
        }
        finally
        {
            _payingOrder = null;
            IsSubmitting = false;
        }
    }

    /// <summary>
    /// Prints a placed order's kitchen tickets and submits the order. The printing runs once per
    /// order; a resubmit after a failed attempt hands over the same printed result again.
    /// </summary>
    public async Task<string?> SubmitForPaymentAsync(Guid orderId)
    {
        LocallyPrintedDocuments printed;
        // A resubmit of the same order reuses the earlier print result. Kitchen tickets are never
        // printed twice for it.
        if (_kitchenPrinted is { Orderid: var printedOrderId, Printed: var alreadyPrinted } && printedOrderId == orderId)
        {
            printed = alreadyPrinted;
        }
        else
        {
            // Tickets print only for the order that Pay is paying right now. Any other order
            // submits with None.
            printed       = _payingOrder is { } paying && paying.Id == orderId
                            ? await PrintKitchenTicketsAsync(paying)
                            : LocallyPrintedDocuments.None;
            // The cache is set even when nothing printed, which pins None to this order.
            _kitchenPrinted = (orderId, printed);
        }

        ApiResult<OrderDto> result = await _orderService.SubmitAsync(orderId, printed);
        return result.IsSuccess ? null : result.ErrorMessage;
    }

    /// <summary>
    /// Deals with a check whose payment did not go through: one still exactly as it was taken under
    /// a precheck goes back on hold; otherwise it is released, closed when it turned out touched, or
    /// kept for a later try when it could not be released.
    /// </summary>
    private async Task ReleaseUnpaidOrderAsync(Guid orderId, Guid tabId, PrecheckTake taken = default)
    {
        OrderDto? current = null;
        // Only a check taken under a precheck, with both its order and its hold, can go back on
        // hold.
        if (taken.Order is { } booked && taken.Hold is { } take)
        {
            (bool untouched, OrderDto? found) = await ReadAsTakenAsync(booked);
            if (untouched)
            {
                _unreleased = null;
                // The hold is put back under the tab that was paying, and _unreleased is cleared
                // because nothing is left to release.
                _precheckOrders[tabId] = take;
                SaveDraft();
                return;
            }
            // Passed on as known so that TryReleaseOrderAsync does not read the order a second
            // time. It is null when the read failed, which forces a fresh read.
            current = found;
        }

        switch (await TryReleaseOrderAsync(orderId, known: current))
        {
            case ReleaseOutcome.Deleted:
                _unreleased = null;
                SaveDraft();
                break;

            case ReleaseOutcome.OpenCheck:
                _unreleased = null;
                await FinishCheckAsync(tabId);
                break;

            default:
                // Refused or unreachable just now: kept for the next try.
                _unreleased = (orderId, tabId);
                SaveDraft();
                break;
        }
    }

    /// <summary>
    /// Puts a check abandoned earlier out of the till. Waits out any restored-order lookup still
    /// running, so that a second attempt never races it.
    /// </summary>
    private async Task<bool> SettleUnreleasedOrderAsync()
    {
        // A lookup that is still running must end before _unreleased is read. Its fault is
        // swallowed here because the timed wait has already turned it into Unreachable.
        if (_restoredOrderLookup is { IsCompleted: false } pending)
        {
            try { await pending; }
            catch (Exception) { }
        }
        if (_unreleased is not { } stale) return true;
        ReleaseOutcome outcome = await TryReleaseOrderAsync(stale.OrderId);
        return await ActOnReleaseAsync(stale, outcome);
    }

    /// <summary>
    /// Acts on the outcome of releasing a check left behind, and tells whether sending may go on.
    /// </summary>
    private async Task<bool> ActOnReleaseAsync((Guid OrderId, Guid TabId) stale, ReleaseOutcome outcome)
    {
        switch (outcome)
        {
            case ReleaseOutcome.Deleted:
                _unreleased = null;
                SaveDraft();
                return true;
            case ReleaseOutcome.OpenCheck:
                _unreleased = null;
                // A tab that is gone needs no finishing. The draft is saved so that the cleared
                // _unreleased sticks.
                bool stillHere = IsMultiCheckVisible
                    ? Tabs.Any(t => t.Id == stale.TabId)
                    : stale.TabId == _activeTabId;
                if (!stillHere)
                {
                    SaveDraft();
                    return true;
                }
                // Finishing the last or only check clears the draft and navigates away, so nothing
                // is left to send.
                bool leavesScreen = !IsMultiCheckVisible || Tabs.Count <= 1;
                bool wasActive    = stale.TabId == _activeTabId;
                await FinishCheckAsync(stale.TabId);
                // Sending goes on only when the finished check was not the one on screen and the
                // screen stays up. For example, with three tabs where the stale one is in the
                // background, this returns true. If the stale tab was the active one, the draft
                // about to be sent has just been finished, so this returns false.
                return !wasActive && !leavesScreen;

            case ReleaseOutcome.Unreachable:
                // With offline queueing on, only an order printed for here or restored pending blocks.
                if (_outbox.IsEnabled
                    && _kitchenPrinted?.Orderid != stale.OrderId
                    && _restoredPendingOrderId != stale.OrderId)
                    return true;
                break;
        }
        // An error already set by the release is kept. Only a silent failure gets the generic
        // network message.
        if (SubmitError == null) SubmitError = _localization["toast.networkError"];
        return false;
    }

    /// <summary>
    /// Settles a check left behind by the last session once its release outcome is known; when it
    /// does not go through, the error shown before stays.
    /// </summary>
    private async Task SettleRestoredOrderAsync((Guid OrderId, Guid TabId) stale, ReleaseOutcome outcome)
    {
        IsSubmitting = true;
        // The error shown before the attempt is restored whenever settling does not go through,
        // including when it throws.
        string? before = SubmitError;
        try
        {
            if (!await ActOnReleaseAsync(stale, outcome))
                SubmitError = before;
        }
        catch (Exception)
        {
            SubmitError = before;
        }
        finally
        {
            IsSubmitting = false;
        }
    }

    /// <summary>
    /// Looks up whether a restored check can be released, keeping the lookup so that a later send
    /// waits for it, and waiting no longer than RestoredOrderLookupTimeout.
    /// </summary>
    private async Task<ReleaseOutcome> AskAboutRestoredOrderAsync(Guid orderId)
    {
        Task<ReleaseOutcome> lookup = TryReleaseOrderAsync(orderId, quiet: true);
        _restoredOrderLookup = lookup;
        try
        {
            // The lookup goes on running after the timeout. It is kept in _restoredOrderLookup so
            // that SettleUnreleasedOrderAsync can wait for its real end before it releases the
            // same order again.
            return await lookup.WaitAsync(RestoredOrderLookupTimeout);
        }
        catch (Exception)
        {
            // A timeout or a failure counts as unreachable.
            return ReleaseOutcome.Unreachable;
        }
    }

    /// <summary>An order nobody has touched: still pending and unpaid.</summary>
    private static bool IsUntouched(OrderDto order) =>
        order.Status == OrderStatus.Created && order.PaymentStatus == PaymentStatus.Pending;

    /// <summary>
    /// Whether a check taken under a precheck is still as it was taken: untouched, nothing printed
    /// for it here, the same number of items and the same totals.
    /// </summary>
    private async Task<(bool Untouched, OrderDto? Order)> ReadAsTakenAsync(OrderDto before)
    {
        try
        {
            ApiResult<OrderDto> read = await _orderService.GetByIdAsync(before.Id);
            if (read is null || !read.IsSuccess || read.Data is not { } now) return (false, null);

            bool printedAsTaken = PrintedFor(before.Id) is { } held && held != LocallyPrintedDocuments.None;
            // Tickets printed here for the order mean it is no longer as it was taken. A missing
            // record, or one of nothing printed, counts as not printed.
            return (!printedAsTaken && IsUntouched(now) && now.Items.Count == before.Items.Count &&
                    now.SubTotal == before.SubTotal && now.Total == before.Total, now);
        }
        catch (Exception)
        {
            // Any failure to read counts as touched, so the check is released rather than put back
            // on hold.
            return (false, null);
        }
    }

    /// <summary>
    /// What this till already printed for an order: the last kitchen print, a held precheck or an
    /// order left behind. Null when nothing is recorded.
    /// </summary>
    private LocallyPrintedDocuments? PrintedFor(Guid orderId) =>
        _kitchenPrinted is { } kitchen && kitchen.Orderid == orderId
            ? kitchen.Printed
            : _precheckOrders.Values.FirstOrDefault(p => p.OrderId == orderId)?.KitchenPrinted
              ?? (_abandonedOrders.TryGetValue(orderId, out var left) ? left.KitchenPrinted : null);

    /// <summary>
    /// Settles the orders left behind, one pass at a time: each is released as a stale check is,
    /// and leaves the list once the server no longer holds it open for this till.
    /// </summary>
    private void SettleAbandonedOrdersInBackground()
    {
        if (_settlingAbandoned is { IsCompleted: false } || _abandonedOrders.Count == 0) return;
        _settlingAbandoned = SettleAbandonedOrdersAsync();
    }

    private async Task SettleAbandonedOrdersAsync()
    {
        var settled = false;
        // Orders already handed over to the server need nothing more from this till.
        foreach (var left in _abandonedOrders.Values.Where(a => !a.HandedOver).ToList())
        {
            ReleaseOutcome outcome;
            try { outcome = await TryReleaseOrderAsync(left.OrderId, quiet: true); }
            catch (Exception) { continue; }
            if (outcome is ReleaseOutcome.Deleted or ReleaseOutcome.OpenCheck)
                settled |= _abandonedOrders.Remove(left.OrderId);
        }
        if (settled) SaveDraft();
    }

    /// <summary>Whether an error code says the order does not exist.</summary>
    private static bool IsNotFound(ErrorCode code) => code is ErrorCode.OrderNotFound or ErrorCode.NotFound;

    /// <param name="quiet">
    /// True when failures must not be shown to the cashier, as for the lookup of a restored check.
    /// </param>
    private async Task<ReleaseOutcome> TryReleaseOrderAsync(Guid orderId, bool quiet = false, OrderDto? known = null)
    {
        // A known copy skips the server read. Its status decides the outcome exactly as a fresh
        // read would.
        ApiResult<OrderDto> orderResult = known is { } backupCopy
            ? ApiResult<OrderDto>.Success(backupCopy)
            : await _orderService.GetByIdAsync(orderId);

        // An order that no longer exists has nothing left to release.
        if (IsNotFound(orderResult.ErrorCode)) return ReleaseOutcome.Deleted;

        // Any failed read other than not-found lands here. Only NetworkUnreachable counts as
        // Unreachable.
        if (orderResult is not { IsSuccess: true, Data: { } order })
        {
            if (orderResult.ErrorCode == ErrorCode.NetworkUnreachable) return ReleaseOutcome.Unreachable;
            ReportError(orderResult.ErrorMessage);
            return ReleaseOutcome.Failed;
        }

        // Touched checks are never taken away: give one back only while it is still untouched.
        if (!IsUntouched(order)) return ReleaseOutcome.OpenCheck;

        // Kitchen tickets already printed for it here: the check is submitted rather than deleted.
        if (PrintedFor(orderId) is { } printed && printed != LocallyPrintedDocuments.None)
        {
            // Submitting with the printed result, instead of deleting, keeps the tickets already
            // sent to the kitchen backed by an order.
            ApiResult<OrderDto> confirmed = await _orderService.SubmitAsync(orderId, printed);
            if (confirmed.IsSuccess) return ReleaseOutcome.OpenCheck;
            if (confirmed.ErrorCode == ErrorCode.NetworkUnreachable) return ReleaseOutcome.Unreachable;
            ReportError(confirmed.ErrorMessage);
            return ReleaseOutcome.Failed;
        }

        ApiResult<bool> cancel = await _orderService.DeleteAsync(orderId);
        // A delete that finds the order already gone counts as deleted.
        if (cancel.IsSuccess || IsNotFound(cancel.ErrorCode)) return ReleaseOutcome.Deleted;
        if (cancel.ErrorCode == ErrorCode.NetworkUnreachable) return ReleaseOutcome.Unreachable;
        ReportError(cancel.ErrorMessage);
        return ReleaseOutcome.Failed;

        void ReportError(string? message)
        {
            if (!quiet) SubmitError = message;
        }
    }

    private async Task FinishCheckAsync(Guid tabId, bool startOver = false)
    {
        // Detached, there is no screen to clear and nothing to navigate off: the check is only forgotten.
        if (_detached)
        {
            await ForgetSentCheckAsync(tabId);
            return;
        }

        // At the check table with other open checks, send away just this one: the others stay up.
        if (IsMultiCheckVisible && Tabs.Count > 1)
        {
            CheckTabRow? tab = Tabs.FirstOrDefault(t => t.Id == tabId);
            // A tab id that no longer exists is ignored.
            if (tab != null) RequestDeleteTab(tab);
            return;
        }

        await ClearDraftAsync();
        // Set before navigating away, after the draft is cleared.
        _checkSent = true;
        await (startOver
            ? _navigator.StartOverAsync()
            : _navigator.CloseAsync());
    }

    /// <summary>
    /// Announces a check queued while the server could not be reached: as a success when its kitchen
    /// tickets printed, as a warning when they did not. A check still to be paid for says so.
    /// </summary>
    private void AnnounceQueued(CheckSubmitOutcome outcome, string localNumber, bool payLater)
    {
        // Four keys: printed or not, and paid later or not.
        string key = outcome.KitchenPrinted
            ? (payLater ? "orders.offline.queuedNoPayment" : "orders.offline.queued")
            : (payLater ? "orders.offline.queuedNotPrintedNoPayment" : "orders.offline.queuedNotPrinted");
        string message = _localization.Format(key, localNumber);
        SubmitNotice = message;

        // No toast service means the notice is only set on SubmitNotice.
        if (outcome.KitchenPrinted) _toast?.ShowSuccess(message);
        else                        _toast?.ShowWarning(message);
    }

    /// <summary>
    /// Gives a create request a key while offline queueing is on, so that the very same request sent
    /// again later can be recognised instead of making a second order. Requests that already carry
    /// a key are left as they are.
    /// </summary>
    private CreateOrderRequest WithRequestKey(CreateOrderRequest request) =>
        !_outbox.IsEnabled || request.ClientRequestId is not null
            ? request
            : request with { ClientRequestId = Guid.NewGuid() };

    /// <summary>
    /// Sends a new order's creation; while offline queueing is on, it waits no longer than the
    /// cashier's budget. A creation still unanswered at the limit comes back as though the server
    /// were unavailable. The call itself is left to finish on its own.
    /// </summary>
    private async Task<ApiResult<OrderDto>> CreateWithinBudgetAsync(CreateOrderRequest request)
    {
        TimeSpan? budget = _outbox.IsEnabled ? _serverWaitBudget?.ForCashierRequest() : null;
        // No budget: wait for the server as long as it takes.
        if (budget is not { } limit)
        {
            return await _orderService.CreateAsync(request);
        }
        // A spent budget sends no request at all and answers as unavailable at once.
        if (limit <= TimeSpan.Zero)
        {
            return ApiResult<OrderDto>.Failure(ErrorCode.NetworkUnreachable, string.Empty);
        }

        Task<ApiResult<OrderDto>> attempt = _orderService.CreateAsync(request);
        // The delay is not cancelled when the call wins. With a budget of 3 seconds and an answer
        // after 1 second, the answer is used and the timer simply runs out.
        if (await Task.WhenAny(attempt, Task.Delay(limit)) == attempt)
        {
            return await attempt;
        }

        // The call outliving the answer that is used must not become an unobserved fault
        // should it ever fail on its own afterwards.
        _ = attempt.ContinueWith(t => t.Exception, TaskContinuationOptions.OnlyOnFaulted);
        return ApiResult<OrderDto>.Failure(ErrorCode.NetworkUnreachable, string.Empty);
    }

    /// <summary>
    /// Creates the order, prints its kitchen tickets and submits it; queues it instead when the
    /// server cannot be reached.
    /// </summary>
    private async Task<CheckSubmitOutcome> SubmitCheckAsync(
        IReadOnlyList<OrderCheckLine> lines,
        string? checkName,
        PrecheckTake take = default)
    {
        // A fresh key is made for each send, while offline queueing is on.
        var request = WithRequestKey(BuildCreateRequest(lines, checkName));

        ApiResult<OrderDto> created = take.Order is { } booked
            ? ApiResult<OrderDto>.Success(booked)
            : await CreateWithinBudgetAsync(request);
        if (!created.IsSuccess || created.Data is null)
        {
            if (_outbox.IsEnabled && created.ErrorCode == ErrorCode.NetworkUnreachable)
            {
                return await CheckAndSubmitAsync(request);
            }
            SubmitError = created.ErrorMessage;
            return CheckSubmitOutcome.Failed;
        }

        // Kitchen tickets already printed for this order are not printed again.
        LocallyPrintedDocuments printed = PrintedFor(created.Data.Id)
                                          ?? await PrintKitchenTicketsAsync(created.Data);

        ApiResult<OrderDto> submitted =
            await _orderService.SubmitAsync(created.Data.Id, printed, _courierTender);
        if (!submitted.IsSuccess)
        {
            // Hold the print answer and the check together, so the next send does not print its
            // kitchen tickets all over again.
            if (take.Hold is { } hold)
            {
                // Recorded only with a hold, so that the restored precheck carries the print
                // result into its next send.
                _kitchenPrinted = (created.Data.Id, printed);
                await RestoreHoldAsync(hold with { KitchenPrinted = printed });
            }
            SubmitError = submitted.ErrorMessage;
            return CheckSubmitOutcome.Failed;
        }

        return CheckSubmitOutcome.Sent(created.Data.Id);
    }

    /// <summary>
    /// Prints an order's kitchen tickets through this till's local printing, with the cashier's
    /// name on them.
    /// </summary>
    private async Task<LocallyPrintedDocuments> PrintKitchenTicketsAsync(OrderDto order)
    {
        // Nothing to print when local printing does not handle kitchen tickets.
        if (!_localPrint.HandlesKitchenTickets)
        {
            return LocallyPrintedDocuments.None;
        }

        // With both names empty the trimmed text is empty, and that sends no name.
        string? cashier  = _profile.CurrentUser is { } user
            ? $"{user.FirstName} {user.LastName}".Trim() : null;
        LocalPrintOutcome outcome = await _localPrint.PrintKitchenTicketsAsync(
            LocalKitchenTicketBuilder.From(order, string.IsNullOrEmpty(cashier) ? null : cashier));

        // Stations that did not get their ticket are put in front of the cashier.
        if (outcome.RequiresAttention)
        {
            SubmitError = string.Join(", ", outcome.FailedStations);
        }
        return outcome.Printed;
    }

    private CreateOrderRequest BuildCreateRequest(IReadOnlyList<OrderCheckLine> lines, string? checkName)
    {
        DateTime? readyBy = ReadyByEffective;
        List<CreateOrderItemRequest> items = OrderLineMapper.ToItemRequests(
            lines,
            lockedBaseForPercent: 0m,
            orderReadyBy: readyBy,
            alcohol: AlcoholLookup,
            // Courses only when the store uses them.
            courseOf: IsCoursesEnabled && HasCourses ? CourseOfLine : null);

        // A picked table or a typed table number, never both.
        Guid? tableId   = null;
        string? tableNo = null;
        if (IsTablePickerVisible)
        {
            tableId = _selectedTableId;
            tableNo = _selectedTableName;
        }
        else if (IsTableNumberVisible && !string.IsNullOrWhiteSpace(TableNumberText))
        {
            // The typed number is trimmed, and blank text sends no table.
            tableNo = TableNumberText.Trim();
        }

        // "12" sends 12. "0", "-3" or "x" send no pager.
        int? pager  = IsPagerVisible && int.TryParse(PagerText, out int p) && p > 0 ? p : null;

        // An address goes out only for order types that need one.
        OrderClientSelection? client       = SelectedClient;
        OrderType           orderType      = _selectedOrderType;
        Guid?               clientId       = client?.ClientId;
        // Client and address are read separately, so a client is still sent on order types that
        // need no address.
        Guid?               addressId      = OrderTypeRules.NeedsAddress(orderType) ? client?.AddressId : null;
        string?             addressText    = OrderTypeRules.NeedsAddress(orderType) ? client?.AddressText : null;

        // Tax counts as inclusive whenever tax is disabled. Coupons are sent only when at least
        // one is applied.
        return new CreateOrderRequest(
            Type: orderType,
            TableId: tableId,
            TableName: tableNo,
            PagerNumber: pager,
            CustomerId: clientId,
            CheckName: checkName,
            SpecialInstructions: null,
            Items: items,
            ReadyByTime: readyBy,
            NotifyBeforeMinutes: null,
            DiscountCardId: _discount.SelectedCardId,
            VoucherCodes: _discount.AppliedCoupons.Count > 0 ? _discount.SelectedCouponCodes : null,
            IsTaxInclusive: !_modules.IsTaxEnabled || _modules.IsTaxInclusive,
            DeliveryAddressId: addressId,
            DeliveryAddress: addressText,
            GuestCount: GuestCountToSend,
            GuestPartyId: _guestPartyId,
            Online: TillOnlineGuest.For(orderType, client, _courierTender));
    }
}
