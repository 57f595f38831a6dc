using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Printer;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Core.Services.Modules;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Core.Services.Offline;
using DraneTro.Core.Services.Printing;
using DraneTro.Core.Ordering;
namespace DraneTro.Core.ViewModels;

/// <summary>
/// Payment: open, split, overpay and fiscal-receipt handling.
/// Split out of OrdersActiveViewModel — behaviour unchanged.
/// </summary>
public partial class OrdersActiveViewModel
{
    /// <summary>
    /// Opens the payment for an order: snapshots its total and items, and preloads
    /// the paid split receipts when split receipts are enabled.
    /// </summary>
    public async Task<(
            List<(Guid Id, decimal Total, PaymentMethod Method)>? SplitReceipts,
            bool PayingOrderStatusIsPaying)>
        PreparePayAsync(Guid orderId)
    {
        // Refresh the shared catalog so the dialog opens with the current
        // backend catalog rather than whatever the last refresh captured.
        await RefreshVouchersAsync();

        // Set before the overpay check below, which compares against this new id.
        PayingOrderId = orderId;

        // Any line carried over from a previous order is not this order's to undo: its id
        // only means something where it was added.
        if (_overpayLine is not { } carried || carried.Order != PayingOrderId)
            _overpayLine = null;

        // Single lookup feeds both the total and the line items.
        var order = _orders.FirstOrDefault(o => o.Id == orderId)
            ?? (await _orderService.GetByIdAsync(orderId)).Data;

        // An order that cannot be found gives a total of 0 and an empty item list; the dialog then
        // opens with nothing to pay.
        PayingTotal = order is null ? 0m
            : order.IsTaxInclusive ? order.SubTotal : order.Total;
        PayingOrderItems = order?.Items ?? Array.Empty<OrderItemDto>();
        // Null means nothing is open yet.
        PayingOrder = order;
        PayingOrderIsPayingStatus = order?.PaymentStatus == PaymentStatus.Pending;
        // A missing order counts as Created, so SubmitIfCreatedAsync would try to submit it.
        PayingOrderStatus = order?.Status ?? OrderStatus.Created;

        // Split parent: paid child receipts are already settled, so paying these
        // items again is impossible. Preload them for the dialog.
        List<(Guid, decimal, PaymentMethod)>? splitReceipts = null;
        if (_modules.IsOrderSplitReceiptEnabled)
        {
            var receiptsResult = await _receiptService.GetByOrderAsync(orderId);
            if (receiptsResult.IsSuccess && receiptsResult.Data is { Count: > 0 })
            {
                splitReceipts = receiptsResult.Data
                    .Where(x => x.PaymentStatus == PaymentStatus.Paid && x.PaymentMethod.HasValue)
                    .Select(x => (x.Id, x.Total, x.PaymentMethod!.Value))
                    .ToList();
            }
        }

        return (splitReceipts, PayingOrderIsPayingStatus);
    }

    private static PayOutcome FiscalUncertain() => new(null, null,
        "The last fiscal receipt for this order may have printed. Check the printer, then confirm whether it did.",
        "orders.pay.fiscal.uncertain");

    private static PayOutcome PaymentNotConfirmed(TerminalFiscalResult fiscal, string? serverError, ErrorCode code)
        => fiscal.OnPaper
            ? new PayOutcome(null, null,
                "The receipt is printed but the payment was not confirmed (" + serverError + "). Press Pay again — it will not print twice.",
                "orders.pay.fiscal.printedNotConfirmed")
            : Refused(serverError, code);

    private static PayOutcome RejectedItems() => new(null, null,
        "The kitchen rejected an item on this order. Remove or replace it before taking payment.",
        "orders.pay.rejectedItems");

    private static PayOutcome Refused(string? serverError, ErrorCode code)
    {
        var error = serverError;
        var key = TillPayErrors.KeyFor(code);
        return new PayOutcome(null, null, error, key);
    }

    /// <summary>
    /// What this till printed for the payment: the fiscal receipt when it is on paper, otherwise nothing.
    /// </summary>
    private static LocallyPrintedDocuments Printed(TerminalFiscalResult fiscal)
        => fiscal.OnPaper ? LocallyPrintedDocuments.FiscalReceipt : LocallyPrintedDocuments.None;

    private async Task ConfirmReportedAsync(TerminalFiscalResult? fiscal)
    {
        // Only a printed attempt that has an id is reported as confirmed.
        if (fiscal is { OnPaper: true, AttemptId: { } id })
            await _fiscal.ReportedAsync(id);
    }

    /// <summary>Whether the opened order has an uncertain fiscal attempt. Drives the pay page's resolve panel.</summary>
    public async Task<bool> HasUncertainFiscalReceiptAsync()
        => (await _fiscal.OpenAttemptAsync(PayingOrderId))?.IsUncertain == true;

    public Task ResolveUncertainFiscalReceiptAsync(bool printed, string? fiscalNumber = null)
        => _fiscal.ResolveAsync(PayingOrderId, printed, fiscalNumber);

    /// <summary>Prints this till's own fiscal receipt for the order about to be paid.</summary>
    private Task<TerminalFiscalResult> PrintFiscalReceiptAsync(
        Guid? receiptId, PaymentMethod method, string? customerNip)
    {
        // Uses the PreparePayAsync snapshot, so item changes made after opening do not reach the
        // fiscal receipt.
        var order = PayingOrder;                       // the totals snapshot PreparePayAsync took
        if (order is null)
            return Task.FromResult(new TerminalFiscalResult(TerminalFiscalStatus.NotPrintedHere));

        var user = _profile.CurrentUser;
        // A user with both names blank passes no cashier name.
        var cashier = user is null ? null : (user.FirstName + " " + user.LastName).Trim();
        return _fiscal.PrintAsync(order.Id, receiptId, () => LocalFiscalReceiptBuilder.From(
            order, order.IsTaxInclusive, method.ToString(),
            string.IsNullOrEmpty(cashier) ? null : cashier, customerNip));
    }

    /// <summary>
    /// Submits a Created (draft) order before payment. No-op when the order is
    /// already submitted. Returns a non-null error message on submit failure.
    /// </summary>
    private async Task<string?> SubmitIfCreatedAsync(Guid orderId)
    {
        // Only a draft is submitted. Status is taken from the PreparePayAsync snapshot and set to
        // Submitted once the submit succeeds, so a second call does nothing.
        if (PayingOrderStatus != OrderStatus.Created) return null;
        string? submitError;
        if (this.SubmitCreatedOrder is { } hook)
        {
            // When set, the hook replaces the service call entirely; a null return from it means
            // success.
            submitError = await hook(orderId);
        }
        else
        {
            var submitted = await _orderService.SubmitAsync(orderId);
            submitError = submitted.IsSuccess ? null : submitted.ErrorMessage;
        }
        if (submitError is not null) return submitError;
        PayingOrderStatus = OrderStatus.Submitted;
        return null;
    }

    /// <summary>
    /// Injected submit; else the plain service.
    /// </summary>
    public Func<Guid, Task<string?>>? SubmitCreatedOrder { get; set; }

    /// <summary>
    /// Pays the opened order in full: a draft is submitted first, this till prints its fiscal
    /// receipt, and the payment is confirmed with what was printed. A discount card or coupons go
    /// on one receipt for the amount still due. A receipt already on paper is not printed again.
    /// </summary>
    public async Task<PayOutcome> PayAsync(
        PaymentMethod method, Guid? cardId, IReadOnlyList<VoucherDto> dialogCoupons, string? customerNip)
    {
        if (TillPayErrors.HasRejectedItems(PayingOrder))
            return RejectedItems();

        var submitError = await SubmitIfCreatedAsync(PayingOrderId);
        if (submitError is not null) return new PayOutcome(null, null, submitError);

        // A retry after a printed but unconfirmed payment goes on with the receipt it printed.
        var receiptId = (await _fiscal.OpenAttemptAsync(PayingOrderId))?.ReceiptId;
        var couponCodes = EffectiveCouponCodes(dialogCoupons);
        if (receiptId is null && (cardId is not null || couponCodes.Count > 0))
        {
            var paidShares = PayingOrder?.Receipts.Where(r => r.PaymentStatus == PaymentStatus.Paid).Sum(r => r.Total) ?? 0m;
            var receipt = await _orderService.CreateReceiptAsync(
                PayingOrderId,
                new CreateReceiptRequest(
                    PayingOrderId,
                    (PayingOrder?.Total ?? PayingTotal) - paidShares,
                    null,
                    null,
                    null,
                    cardId,
                    couponCodes.Count > 0 ? couponCodes : null));
            if (!receipt.IsSuccess) return new PayOutcome(null, null, receipt.ErrorMessage);
            receiptId = receipt.Data!.Id;
        }

        var fiscal = await PrintFiscalReceiptAsync(receiptId, method, customerNip);
        // An attempt whose outcome is unknown blocks the payment until a cashier settles it.
        if (fiscal.Status == TerminalFiscalStatus.Blocked) return FiscalUncertain();

        if (receiptId is { } id)
        {
            var paid = await _orderService.ProcessReceiptPaymentAsync(PayingOrderId, id,
                new ProcessReceiptPaymentRequest(method, customerNip, Printed(fiscal), fiscal.FiscalNumber));
            if (!paid.IsSuccess) return PaymentNotConfirmed(fiscal, paid.ErrorMessage, paid.ErrorCode);
        }
        else
        {
            var paid = await _orderService.ProcessPaymentAsync(PayingOrderId,
                new ProcessPaymentRequest(method, customerNip, Printed(fiscal), fiscal.FiscalNumber));
            if (!paid.IsSuccess) return PaymentNotConfirmed(fiscal, paid.ErrorMessage, paid.ErrorCode);
        }

        await ConfirmReportedAsync(fiscal);
        await LoadDataAsync();
        return new PayOutcome(PayingOrderId, receiptId);
    }

    public async Task<PayOutcome> SplitPayAsync(
        decimal amount, PaymentMethod method, Guid? cardId,
        IReadOnlyList<VoucherDto> dialogCoupons, string? customerNip)
    {
        // A split is refused while the kitchen has rejected an item, as full payment is below.
        if (TillPayErrors.HasRejectedItems(PayingOrder))
            return RejectedItems();

        var couponCodes = EffectiveCouponCodes(dialogCoupons);
        var receiptResult = await _orderService.CreateReceiptAsync(
            PayingOrderId,
            new CreateReceiptRequest(
                PayingOrderId,
                amount,
                null,
                null,
                null,
                cardId,
                couponCodes.Count > 0 ? couponCodes : null));
        // Creation failures return the server message without an error key. Only failures of the
        // payment step go through Refused.
        if (!receiptResult.IsSuccess) return new PayOutcome(null, null, receiptResult.ErrorMessage);

        var processResult = await _orderService.ProcessReceiptPaymentAsync(
            PayingOrderId, receiptResult.Data!.Id,
            new ProcessReceiptPaymentRequest(
                method,
                customerNip));

        if (!processResult.IsSuccess)
            return Refused(processResult.ErrorMessage, processResult.ErrorCode);

        // The paying order is kept open: no reload happens, so the dialog can go on with further
        // splits.
        return new PayOutcome(PayingOrderId, receiptResult.Data.Id);
    }

    /// <summary>
    /// Returns a single paid receipt and recalculates order. Last return deletes/cancels.
    /// </summary>
    public async Task<PayOutcome> ReturnSplitPayAsync(Guid receiptId)
    {
        var result = await _receiptService.VoidAsync(PayingOrderId, receiptId);
        if (!result.IsSuccess) return new PayOutcome(null, null, result.ErrorMessage);

        // The list is reloaded before status is read, so the Unpaid flag shows the state after the
        // void.
        await LoadDataAsync();
        PayingOrderIsPayingStatus = _orders.FirstOrDefault(o => o.Id == PayingOrderId)?.PaymentStatus
                                    == PaymentStatus.Pending;
        return new PayOutcome(null, null);
    }

    /// <summary>
    /// Returns all receipts if all are paid. Deletes the order.
    /// </summary>
    public async Task<ApiResult<bool>> AllReceiptsReturnedAsync()
    {
        // The list is reloaded whether or not the delete succeeded.
        var result = await _orderService.DeleteAsync(PayingOrderId);
        await LoadDataAsync();
        return result;
    }

    public async Task<PayOutcome> AllSplitsPaidAsync(Guid? orderId, PaymentMethod method, string? customerNip)
    {
        // A null order id returns an empty outcome without calling the server.
        if (orderId is null) return new PayOutcome(null, null);

        var submitError = await SubmitIfCreatedAsync(orderId.Value);
        if (submitError is not null) return new PayOutcome(null, null, submitError);

        var okResult = await _orderService.ProcessPaymentAsync(
            orderId.Value,
            new ProcessPaymentRequest(
                method,
                customerNip));
        if (!okResult.IsSuccess) return Refused(okResult.ErrorMessage, okResult.ErrorCode);

        await LoadDataAsync();
        return new PayOutcome(orderId, null);
    }

    /// <summary>
    /// Pays the order together with an overpayment, booked as a dedicated service line on the
    /// same check. Paying again with the same amount reuses the line already added; a different
    /// amount replaces it.
    /// </summary>
    public async Task<PayOutcome> PayWithOverpayAsync(
        PaymentMethod method, decimal overpayAmount, string? customerNip,
        string? overpayItemFallbackName)
    {
        if (TillPayErrors.HasRejectedItems(PayingOrder))
            return RejectedItems();

        // The operator enters the overpayment gross. With tax on and tax-exclusive
        // prices the line is posted net, so net plus tax gives back the entered amount.
        decimal overpayPrice = overpayAmount;
        Guid? overpayTaxId = null;
        if (_modules is { IsTaxEnabled: true, IsTaxInclusive: false, OverpayModifierTaxRate: > 0m })
        {
            overpayTaxId = _modules.OverpayModifierTaxId;
            overpayPrice = decimal.Round(
                overpayAmount / (1 + _modules.OverpayModifierTaxRate / 100m), 2);
            var surcharge = decimal.Round(
                overpayPrice * _modules.OverpayModifierTaxRate / 100m, 2);
            var roundDrift = overpayAmount - (overpayPrice + surcharge);
            if (roundDrift != 0)
                overpayPrice = decimal.Round(overpayPrice + roundDrift, 2);
        }

        var overpayItemRequest = new AddOrderItemRequest(
            _modules.OverpayModifierId.Value,
            _modules.OverpayModifierName ?? overpayItemFallbackName,
            overpayPrice,
            1,
            null,
            null,
            InitialStatus: OrderItemStatus.Ready,
            TaxId: overpayTaxId);

        Guid? newline;
        // The line is reused only when both the order and the entered amount match. The amount
        // compared is the gross entered, not the net price.
        if (_overpayLine is { } line && line.Order == PayingOrderId && line.Amount == overpayAmount)
        {
            // The same overpayment is already on this check.
            newline = line.Item;
        }
        else
        {
            // A line with another amount is removed before the new one is added. If the removal
            // fails, payment stops and the old line is kept.
            if (_overpayLine is ({ } staleOrder, { } stale, _) && staleOrder == PayingOrderId)
            {
                var removed = await _orderService.RemoveItemAsync(PayingOrderId, stale);
                if (!removed.IsSuccess)
                    return new PayOutcome(null, null, removed.ErrorMessage);
                _overpayLine = null;
            }

            var added = await _orderService.AddItemAsync(PayingOrderId, overpayItemRequest);
            if (!added.IsSuccess) return new PayOutcome(null, null, added.ErrorMessage);
            // The last line carrying the overpay item id is taken as the new one; when none is
            // found the id is null and the later status change is skipped.
            newline = added.Data?.Items
                .LastOrDefault(i => i.OfferItemId == _modules.OverpayModifierId)?.Id;
            // Recorded right after the add succeeds, so a later failure at submit or payment lets
            // a retry reuse this line.
            _overpayLine = (PayingOrderId, newline, overpayAmount);
        }

        var submitError = await SubmitIfCreatedAsync(PayingOrderId);
        if (submitError is not null) return new PayOutcome(null, null, submitError);

        // The result of the status change is ignored; payment goes ahead anyway.
        if (newline is { } itemId)
            await _orderService.SetItemStatusAsync(PayingOrderId, itemId, OrderItemStatus.Completed, null);

        var result = await _orderService.ProcessPaymentAsync(
            PayingOrderId,
            new ProcessPaymentRequest(
                method,
                customerNip));
        if (!result.IsSuccess) return Refused(result.ErrorMessage, result.ErrorCode);

        await LoadDataAsync();
        return new PayOutcome(PayingOrderId, null);
    }

    public OrderDto? FindOrder(Guid orderId)
        => _orders.FirstOrDefault(o => o.Id == orderId);

    // ── Groups / filters ─────────────────────────────────────────────────────────

    private void RaiseGroupsChanged()
    {
        // Groups is worked out from FilteredOrders on each read, so both names are raised
        // together.
        OnPropertyChanged(nameof(FilteredOrders));
        OnPropertyChanged(nameof(Groups));
    }

    /// <summary>
    /// Raised from state mutators (expand toggle, course start): refreshes every binding.
    /// </summary>
    private void RaiseStateChanged() => OnPropertyChanged(string.Empty);
}
