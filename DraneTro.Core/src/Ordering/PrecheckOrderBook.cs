/*
 * Keeps, for each check id, up to three server orders: an unsent draft, an order already sent to
 * the kitchen, and a split order. Each is stored with a fingerprint of the request that last
 * shaped it. Callers report lifecycle events through the plain methods. The async methods then
 * decide whether to reuse, revise, delete or create an order. OrderToSendAsync goes through
 * FindOrderAsync, which looks at the split first, then the sent order, then the draft, and creates
 * a new order only when none fits. Server errors NotFound and Conflict are read as "the order is
 * gone", so the local entry is dropped instead of refusing. StateOf and Restore copy these entries
 * out and back in.
 */
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Contracts.Order;

namespace DraneTro.Core.Ordering;

public sealed class PrecheckOrderBook
{
    /// <summary>
    /// Used for both drafts and splits; Type is kept so that a change of order type leads to a
    /// delete instead of a revise.
    /// </summary>
    private sealed record Draft(Guid Id, string Fingerprint, OrderType Type);
    /// <summary>
    /// Unlike Draft, no type is kept; only the fingerprint is compared later, in SentUnpaid.
    /// </summary>
    private sealed record Sent(Guid Id, string Fingerprint);

    private readonly OrderService _orders;
    /// <summary>
    /// Each of these maps is keyed by check id, so a check has at most one draft, one sent order
    /// and one split at a time.
    /// </summary>
    private readonly Dictionary<Guid, Draft> _drafts;
    private readonly Dictionary<Guid, Sent> _sent;
    private readonly Dictionary<Guid, Draft> _splits;

    public PrecheckOrderBook(OrderService orders)
    {
        _orders = orders;
        _drafts = new();
        _sent = new();
        _splits = new();
    }

    public Guid? SplitOf(Guid checkId) => _splits.TryGetValue(checkId, out var draft) ? draft.Id : null;

    public void EndSplit(Guid checkId) => _splits.Remove(checkId);

    public Guid? DraftOf(Guid checkId) => _drafts.TryGetValue(checkId, out var draft) ? draft.Id : null;

    public Guid? SentOf(Guid checkId) => _sent.TryGetValue(checkId, out var sent) ? sent.Id : null;

    /// <summary>
    /// Returns the default result, with neither an order id nor an error, when there is no usable
    /// draft; FindOrderAsync then goes on to create a new order.
    /// </summary>
    public async Task<PrecheckTakeResult> TakeAsync(Guid checkId, CreateOrderRequest request, string readyBySetting)
    {
        if (!_drafts.TryGetValue(checkId, out var draft))
        {
            return default;
        }

        var fingerprint = PrecheckOrderRule.Fingerprint(request, readyBySetting);
        // An unchanged fingerprint means the draft already matches the request, so it is reused
        // with no server call.
        if (draft.Fingerprint == fingerprint)
        {
            return new PrecheckTakeResult(draft.Id, null, null);
        }

        // A draft of another order type is deleted rather than revised; NotFound or Conflict count
        // as already deleted, and the default result makes the caller create an order of the new
        // type.
        if (draft.Type != request.Type)
        {
            var deleted = await _orders.DeleteAsync(draft.Id);
            if (deleted.IsSuccess || deleted.ErrorCode is ErrorCode.NotFound or ErrorCode.Conflict)
            {
                _drafts.Remove(checkId);
                return default;
            }

            // Any other delete failure keeps the draft entry, so the next call tries the delete
            // again.
            return new PrecheckTakeResult(null, deleted.ErrorCode, deleted.ErrorMessage);
        }

        var revise = await PrecheckOrderRule.ReviseAsync(_orders, draft.Id, request);
        switch (revise.Status)
        {
            case PrecheckReviseStatus.Revised:
                // The stored fingerprint is updated only after a successful revise, so a failed
                // revise is retried on the next call.
                _drafts[checkId] = draft with { Fingerprint = fingerprint };
                return new PrecheckTakeResult(draft.Id, null, null);
            case PrecheckReviseStatus.Gone:
                _drafts.Remove(checkId);
                return default;
            default:
                // A missing error code becomes the zero value of ErrorCode.
                return new PrecheckTakeResult(null, revise.ErrorCode.GetValueOrDefault(), revise.ErrorMessage);
        }
    }

    public void Created(Guid checkId, Guid orderId, CreateOrderRequest request, string readyBySetting)
    {
        // Overwrites any draft already recorded for the check.
        _drafts[checkId] = new Draft(orderId, PrecheckOrderRule.Fingerprint(request, readyBySetting), request.Type);
    }

    public void SentToKitchen(Guid checkId, Guid orderId, CreateOrderRequest request, string readyBySetting)
    {
        _drafts.Remove(checkId);
        // The sent fingerprint uses the SentFingerprint form, but SentUnpaid also accepts a match
        // on the plain Fingerprint form.
        _sent[checkId] = new Sent(orderId, PrecheckOrderRule.SentFingerprint(request, readyBySetting));
    }

    public void Applied(Guid checkId)
    {
        // The split entry is left in place; only Close clears it.
        _drafts.Remove(checkId);
        _sent.Remove(checkId);
    }

    public void Paid(Guid checkId) => _sent.Remove(checkId);

    public void Close(Guid checkId)
    {
        _drafts.Remove(checkId);
        _sent.Remove(checkId);
        _splits.Remove(checkId);
    }

    /// <summary>
    /// Only NotFound and Conflict drop entries; any other error leaves the book unchanged.
    /// </summary>
    public void ForgetIfGone(Guid checkId, Guid orderId, ErrorCode errorCode)
    {
        if (errorCode is ErrorCode.NotFound or ErrorCode.Conflict)
        {
            Forget(checkId, orderId);
        }
    }

    private void Forget(Guid checkId, Guid orderId)
    {
        // Each entry is dropped only if it still points at orderId, so an entry that already names
        // a different order is kept.
        if (_drafts.TryGetValue(checkId, out var draft) && draft.Id == orderId)
        {
            _drafts.Remove(checkId);
        }

        if (_sent.TryGetValue(checkId, out var sent) && sent.Id == orderId)
        {
            _sent.Remove(checkId);
        }

        if (_splits.TryGetValue(checkId, out var split) && split.Id == orderId)
        {
            _splits.Remove(checkId);
        }
    }

    /// <summary>
    /// Gives three outcomes: (null, false) when nothing was sent; (null, true) when the request
    /// matches neither fingerprint form, meaning the check changed since sending; otherwise the
    /// sent order id.
    /// </summary>
    public (Guid? Id, bool MustReload) SentUnpaid(Guid checkId, CreateOrderRequest request, string readyBySetting)
    {
        if (!_sent.TryGetValue(checkId, out var sent))
        {
            return (null, false);
        }

        if (sent.Fingerprint != PrecheckOrderRule.SentFingerprint(request, readyBySetting)
            && sent.Fingerprint != PrecheckOrderRule.Fingerprint(request, readyBySetting))
        {
            return (null, true);
        }

        return (sent.Id, false);
    }

    public async Task<CheckOrderTake> OrderToSendAsync(
        Guid checkId,
        CreateOrderRequest request,
        string readyBySetting,
        Guid? strayLineOfferItemId = null)
    {
        // Each pass finds an order and, when strayLineOfferItemId is given, strips its lines. If
        // the order turns out to be gone, it is forgotten and the search runs again. From pass 3
        // on, the take is returned without another removal, so at most three removals are tried.
        for (var pass = 0; ; pass++)
        {
            var take = await FindOrderAsync(checkId, request, readyBySetting);
            // A freshly created order, a refusal, or a call without a stray item id returns at
            // once; otherwise OrderId is set, because the take was Found.
            if (take.IsRefused || take.Created is not null || strayLineOfferItemId is not { } stray || pass >= 3)
            {
                return take;
            }

            switch (await RemoveLinesAsync(take.OrderId!.Value, stray))
            {
                case OrderRead.Read:
                    return take;
                case OrderRead.Gone:
                    // Forgetting the gone order makes the next pass fall through to another
                    // tracked order or create a new one.
                    Forget(checkId, take.OrderId!.Value);
                    break;
                default:
                    return CheckOrderTake.Refused(CheckOrderProblem.StrayLineNotRemoved);
            }
        }
    }

    private async Task<CheckOrderTake> FindOrderAsync(Guid checkId, CreateOrderRequest request, string readyBySetting)
    {
        // The split is checked first; a null from SplitOrderAsync means the split was dropped, and
        // the search goes on.
        if (_splits.TryGetValue(checkId, out var split))
        {
            var travelling = await SplitOrderAsync(checkId, split, request, readyBySetting);
            if (travelling.HasValue)
            {
                return travelling.Value;
            }
        }

        var (id, mustReload) = SentUnpaid(checkId, request, readyBySetting);
        if (mustReload)
        {
            return CheckOrderTake.Refused(CheckOrderProblem.CheckChanged);
        }

        if (id.HasValue)
        {
            // The second argument marks the order as already sent, which OrderToSplitAsync reads
            // back as AlreadySent.
            return CheckOrderTake.Found(id.Value, true);
        }

        var taken = await TakeAsync(checkId, request, readyBySetting);
        if (taken.IsRefused)
        {
            return CheckOrderTake.Refused(CheckOrderProblem.DraftRefused, taken.RefusalCode.GetValueOrDefault(), taken.RefusalMessage);
        }

        if (taken.OrderId is { } draftId)
        {
            return CheckOrderTake.Found(draftId, false);
        }

        var created = await _orders.CreateAsync(request);
        // created can be null here, and then the refusal carries InternalError.
        if (created is null || !created.IsSuccess || created.Data is null)
        {
            return CheckOrderTake.Refused(
                CheckOrderProblem.CreateFailed,
                created is null ? ErrorCode.InternalError : created.ErrorCode,
                created?.ErrorMessage);
        }

        // Recording the new order as the draft lets the next call reuse or revise it instead of
        // creating again.
        Created(checkId, created.Data.Id, request, readyBySetting);
        return CheckOrderTake.Found(created.Data.Id, false, created.Data);
    }

    /// <summary>
    /// Returns null when the split was dropped and the caller should look further; otherwise
    /// returns the split order or a refusal.
    /// </summary>
    private async Task<CheckOrderTake?> SplitOrderAsync(
        Guid checkId,
        Draft split,
        CreateOrderRequest request,
        string readyBySetting)
    {
        // A split that is the sent order is reused unless the check changed since sending.
        if (SentOf(checkId) == split.Id)
        {
            return SentUnpaid(checkId, request, readyBySetting).MustReload
                ? CheckOrderTake.Refused(CheckOrderProblem.CheckChanged)
                : CheckOrderTake.Found(split.Id, true);
        }

        if (split.Type != request.Type)
        {
            // A split of the other type is dropped only when no share of it is paid yet.
            var paid = await PaidSharesAsync(split.Id);
            switch (paid.Read)
            {
                // A gone split is dropped locally and the search continues.
                case OrderRead.Gone:
                    _splits.Remove(checkId);
                    return null;
                case OrderRead.Unreadable:
                    return CheckOrderTake.Refused(CheckOrderProblem.DraftRefused, ErrorCode.InternalError);
            }

            // A split with any paid share is not deleted; the caller is told the check changed.
            if (paid.Shares.Count > 0)
            {
                return CheckOrderTake.Refused(CheckOrderProblem.CheckChanged);
            }

            var deleted = await _orders.DeleteAsync(split.Id);
            if (deleted.IsSuccess || deleted.ErrorCode is ErrorCode.NotFound or ErrorCode.Conflict)
            {
                _splits.Remove(checkId);
                return null;
            }

            return CheckOrderTake.Refused(CheckOrderProblem.DraftRefused, deleted.ErrorCode, deleted.ErrorMessage);
        }

        // Splits are compared with the SplitFingerprint form, not the draft form.
        var fingerprint = PrecheckOrderRule.SplitFingerprint(request, readyBySetting);
        if (split.Fingerprint == fingerprint)
        {
            return CheckOrderTake.Found(split.Id, false);
        }

        var revise = await PrecheckOrderRule.ReviseAsync(_orders, split.Id, request);
        switch (revise.Status)
        {
            case PrecheckReviseStatus.Revised:
                _splits[checkId] = split with { Fingerprint = fingerprint };
                return CheckOrderTake.Found(split.Id, false);
            case PrecheckReviseStatus.Gone:
                _splits.Remove(checkId);
                return null;
            case PrecheckReviseStatus.Unreachable:
                return CheckOrderTake.Refused(
                    CheckOrderProblem.DraftRefused,
                    revise.ErrorCode ?? ErrorCode.InternalError,
                    revise.ErrorMessage);
            // Any status not named above is refused as CheckChanged.
            default:
                return CheckOrderTake.Refused(CheckOrderProblem.CheckChanged);
        }
    }

    public async Task<CheckOrderTake> OrderToSplitAsync(Guid checkId, CreateOrderRequest request, string readyBySetting)
    {
        var taken = await OrderToSendAsync(checkId, request, readyBySetting);
        if (taken.IsRefused || taken.OrderId is not { } id)
        {
            return taken;
        }

        // The split is recorded only the first time; later calls keep the existing split entry.
        if (SplitOf(checkId) is null)
        {
            _splits[checkId] = new Draft(id, PrecheckOrderRule.SplitFingerprint(request, readyBySetting), request.Type);
            if (!taken.AlreadySent)
            {
                // An unsent order now tracked as the split is taken out of the drafts, so
                // TakeAsync and DiscardDraftAsync no longer act on it.
                _drafts.Remove(checkId);
            }
        }

        return taken;
    }

    public async Task<CheckOrderTake> OrderToPrintAsync(Guid checkId, CreateOrderRequest request, string readyBySetting)
    {
        // Printing prefers the split, then the sent order. Unlike the send path, the sent order
        // here is used without any fingerprint check.
        if (_splits.TryGetValue(checkId, out var split)
            && await SplitOrderAsync(checkId, split, request, readyBySetting) is { } held)
        {
            return held;
        }

        if (SentOf(checkId) is { } sent)
        {
            return CheckOrderTake.Found(sent, true);
        }

        return await OrderToSendAsync(checkId, request, readyBySetting);
    }

    public async Task<ApiResult<bool>?> CancelSplitAsync(Guid checkId)
    {
        // Returns null when there is no split, when the split is the sent order (only the local
        // entry is dropped), or when the delete succeeds or finds the order gone; otherwise it
        // returns the failed delete result.
        if (!_splits.Remove(checkId, out var split) || SentOf(checkId) == split.Id)
        {
            return null;
        }

        var deleted = await _orders.DeleteAsync(split.Id);
        return deleted.IsSuccess || deleted.ErrorCode is ErrorCode.NotFound or ErrorCode.Conflict
            ? null
            : deleted;
    }

    public async Task<CheckDiscard> DiscardAsync(Guid checkId)
    {
        // A split that is not the sent order is cancelled only when its shares can be read and
        // none is paid. A gone split reads as no shares, so the cancel is still tried.
        if (_splits.TryGetValue(checkId, out var split) && SentOf(checkId) != split.Id)
        {
            var shares = await PaidSharesAsync(split.Id);
            if (shares.Read == OrderRead.Unreadable)
            {
                return new CheckDiscard(CheckDiscardKind.Unreadable, null);
            }

            if (shares.Shares.Count > 0)
            {
                return new CheckDiscard(CheckDiscardKind.HasPaidShares, null);
            }

            var cancelled = await CancelSplitAsync(checkId);
            if (cancelled is not null)
            {
                return new CheckDiscard(CheckDiscardKind.Refused, cancelled);
            }
        }

        // Done when no draft needs deleting or the delete succeeded; Refused carries the failed
        // delete result.
        var discarded = await DiscardDraftAsync(checkId);
        return discarded is null
            ? new CheckDiscard(CheckDiscardKind.Done, null)
            : new CheckDiscard(CheckDiscardKind.Refused, discarded);
    }

    public async Task<ApiResult<bool>?> DiscardDraftAsync(Guid checkId)
    {
        // Null means nothing was left to delete; the draft entry is kept when the delete fails.
        if (DraftOf(checkId) is not { } draftId)
        {
            return null;
        }

        var deleted = await _orders.DeleteAsync(draftId);
        if (!deleted.IsSuccess && deleted.ErrorCode is not ErrorCode.NotFound and not ErrorCode.Conflict)
        {
            return deleted;
        }

        _drafts.Remove(checkId);
        return null;
    }

    public async Task<RetryReceipt> ReceiptToRetryAsync(Guid orderId, Guid? cardId, IReadOnlyList<string> couponCodes)
    {
        var orderResult = await _orders.GetByIdAsync(orderId);
        var order = orderResult is { IsSuccess: true, Data: { } o } ? o : null;
        if (order is null)
        {
            return new RetryReceipt(RetryReceiptKind.NotResolved, null, orderResult.ErrorMessage);
        }

        // Due is the order total less paid receipts; for example, a total of 100 with 40 paid
        // gives 60 due.
        var paid = order.Receipts.Where(r => r.PaymentStatus == PaymentStatus.Paid).Sum(r => r.Total);
        var due = order.Total - paid;
        // The card passed in wins; otherwise the card already on the order is used.
        var card = cardId ?? order.DiscountCardId;
        var appliedCoupons = (order.AppliedVouchers ?? Array.Empty<OrderAppliedVoucherDto>())
            .Select(v => v.VoucherCode)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        // Coupon codes are compared as sets, ignoring case, so duplicates or a different order in
        // couponCodes still match.
        var sameCoupons = appliedCoupons.SetEquals(couponCodes);

        // The first failed receipt within 0.005 of the amount due, with the same card and coupons,
        // is reused. With 60 due, 60.004 qualifies but 60.01 does not. When the coupons differ, no
        // receipt qualifies.
        var stranded = order.Receipts.FirstOrDefault(r =>
            r.PaymentStatus == PaymentStatus.Failed
            && Math.Abs(r.Total - due) < 0.005m
            && r.DiscountCardId == card
            && sameCoupons);
        if (stranded is not null)
        {
            return new RetryReceipt(RetryReceiptKind.Reuse, stranded.Id);
        }

        // If coupons are applied, or any receipt that is not cancelled carries a card, voucher or
        // plain discount, the coupon must be applied again; otherwise a plain receipt is created.
        var couponsChanged = appliedCoupons.Count > 0 || order.Receipts.Any(r =>
            r.PaymentStatus != PaymentStatus.Cancelled
            && (r.DiscountCardAmount > 0m || r.VoucherDiscountAmount > 0m || r.DiscountAmount > 0m));
        return new RetryReceipt(couponsChanged ? RetryReceiptKind.ReapplyCoupon : RetryReceiptKind.Create);
    }

    public Task<ApiResult<OrderDto>?> ApplySentAsync(
        Guid orderId,
        OnlinePaymentChoice? courierTender,
        string? customerNip)
    {
        // Order details are written only when a tender or a non-blank customerNip is given; a
        // blank customerNip is sent as null. Otherwise the order is only read back.
        return courierTender is not null || !string.IsNullOrWhiteSpace(customerNip)
            ? _orders.SetOpenOrderDetailsAsync(orderId,
                new SetOpenOrderDetailsRequest(courierTender, string.IsNullOrWhiteSpace(customerNip) ? null : customerNip))
            : _orders.GetByIdAsync(orderId);
    }

    public async Task<PaidShares> PaidSharesAsync(Guid orderId)
    {
        var read = await _orders.GetByIdAsync(orderId);
        if (read is { IsSuccess: true, Data: { } order })
        {
            // Paid receipts without a payment method are left out of the shares.
            var shares = order.Receipts
                .Where(r => r.PaymentStatus == PaymentStatus.Paid && r.PaymentMethod is not null)
                .Select(r => (r.Id, r.Total, Method: (PaymentMethod)r.PaymentMethod!))
                .ToList();
            return new PaidShares(OrderRead.Read, shares);
        }

        var gone = IsGone(read.ErrorCode);
        // A failed read counts as Gone for NotFound or Conflict; any other failure is Unreadable.
        // Both carry an empty share list.
        return new PaidShares(gone ? OrderRead.Gone : OrderRead.Unreadable, []);
    }

    public async Task<OrderRead> RemoveLinesAsync(Guid orderId, Guid offerItemId)
    {
        var read = await _orders.GetByIdAsync(orderId);
        if (read is not { IsSuccess: true, Data: { } order })
        {
            return IsGone(read.ErrorCode) ? OrderRead.Gone : OrderRead.Unreadable;
        }

        // Every line with the offer item id is removed, one call at a time. If none match, the
        // result is still Read.
        foreach (var line in order.Items.Where(i => i.OfferItemId == offerItemId))
        {
            var removed = await _orders.RemoveItemAsync(orderId, line.Id);
            if (!removed.IsSuccess)
            {
                // The first failed removal stops the loop; lines already removed stay removed.
                return OrderRead.Unreadable;
            }
        }

        return OrderRead.Read;
    }

    /// <summary>
    /// A null code is not treated as gone.
    /// </summary>
    private static bool IsGone(ErrorCode? code) => code is ErrorCode.NotFound or ErrorCode.Conflict;

    public PrecheckOrderState? StateOf(Guid checkId)
    {
        var draft = _drafts.GetValueOrDefault(checkId);
        var sent = _sent.GetValueOrDefault(checkId);
        var split = _splits.GetValueOrDefault(checkId);
        // Null when the check has nothing tracked, so callers can tell this apart from an empty
        // state.
        if (draft is null && sent is null && split is null)
        {
            return null;
        }

        return new PrecheckOrderState(draft?.Id, draft?.Fingerprint, draft?.Type,
            sent?.Id, sent?.Fingerprint,
            split?.Id, split?.Fingerprint, split?.Type);
    }

    /// <summary>
    /// Only adds or overwrites entries; entries missing from state are not cleared, and a null
    /// state changes nothing. Draft and split entries need both an id and a type, while a sent
    /// entry needs only an id.
    /// </summary>
    public void Restore(Guid checkId, PrecheckOrderState? state)
    {
        if (state?.DraftOrderId is { } draftId && state.DraftOrderType is { } draftType)
        {
            _drafts[checkId] = new Draft(draftId, state.DraftFingerprint ?? string.Empty, draftType);
        }

        if (state?.SentOrderId is { } sentId)
        {
            _sent[checkId] = new Sent(sentId, state.SentFingerprint ?? string.Empty);
        }

        if (state?.SplitOrderId is { } splitId && state.SplitOrderType is { } splitType)
        {
            _splits[checkId] = new Draft(splitId, state.SplitFingerprint ?? string.Empty, splitType);
        }
    }
}
