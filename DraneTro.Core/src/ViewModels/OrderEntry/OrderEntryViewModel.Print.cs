using CommunityToolkit.Mvvm.Input;
using DraneTro.Api.Core;
using DraneTro.Contracts.Order;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services.Printing;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class OrderEntryViewModel
{
    /// <summary>A guest check can be printed while the check has lines and this till prints them.</summary>
    public bool CanPrintPreCheck => _localPrint.HandlesPreChecks && HasLines;

    [RelayCommand]
    private Task PrintPreCheck() => ShowPreCheckAsync();

    private async Task ShowPreCheckAsync()
    {
        if (CanPrintPreCheck)
        {
            string? waiter = _profile.CurrentUser is { } u ? $"{u.FirstName} {u.LastName}".Trim() : null;
            var items = Lines.Where(l => !l.IsModifierLine)
                .Select(l => new LocalPreCheckItem(l.Name, l.Quantity, l.UnitPrice, l.LineTotal, [.. l.OrderModifiers.Select(m =>
                    new LocalPreCheckModifier(m.Name, m.IsPercent ? Math.Round(l.BasePrice * m.PriceAdjustment / 100m, 2) : m.PriceAdjustment))])).ToList();
            var receiptNumber = _payingOrder?.OrderNumber.ToString();
            // The picked table name wins; the typed table number is used only when no picker is
            // shown.
            var tableNumber = IsTablePickerVisible ? _selectedTableName : (IsTableNumberVisible ? TableNumberText?.Trim() : null);
            var taxRows = TaxRows.Select(t => new LocalPreCheckTaxLine(t.Label, t.Amount));
            // An empty name, such as a user with blank first and last names, is printed as no
            // operator.
            string? operatorName = string.IsNullOrEmpty(waiter) ? null : waiter;
            var preCheck = new LocalPreCheck(receiptNumber, tableNumber, Subtotal, TaxRows.Sum(t => t.Amount), DiscountedTotal,
                    items, [.. taxRows], operatorName, CardDiscount + CouponDiscount,
                    _modules.IsPreCheckBigNumberEnabled, IsPagerVisible && int.TryParse(PagerText, out var pager) && pager > 0 ? pager : null,
                    new LocalPreCheckLabels(_localization["print.preview.type.preCheck"], _localization["print.preview.notFiscal"], _localization["print.preview.order"],
                        _localization["print.preview.table"], _localization["orders.pager.label"], _localization["print.preview.subtotal"], _localization["orders.receipt.summary.tax"],
                        _localization["coupon.list.discount"], _localization["print.preview.total"]));
            // A big order number needs a real number, so one is reserved first; if reservation
            // fails nothing is printed and no error is set.
            if (preCheck.BigOrderNumber && preCheck.OrderNumber is null)            // крупный номер, а номера ещё нет —
            {                                                                       //   доберём его перед самой печатью
                if (await ReservePrecheckOrderAsync() is (true, var number))
                    preCheck = preCheck with { OrderNumber = number };
                else return;                                                        // номер не получен — не печатаем
            }
            var printed = await _localPrint.PrintPreCheckAsync(preCheck);
            // A failed print sets SubmitError; a successful one clears any earlier error.
            SubmitError = printed ? null : _localization.Format("orders.precheck.failed");
        }
    }

    /// <summary>The ready-by choice as the precheck fingerprint takes it.</summary>
    private string ReadyBySetting => PrecheckOrderRule.ReadyBySetting(
        IsReadyByVisible && ReadyByEnabled, ReadyByIsRelative, ReadyByMinutes, ReadyByTime);

    /// <summary>
    /// Books the active check as an order before its guest check is printed, so the print carries
    /// the order's number; the order is held for the check until it is sent.
    /// </summary>
    private async Task<(bool Ok, string? Number)> ReservePrecheckOrderAsync()
    {
        var request = BuildCreateRequest(Lines, IsMultiCheckVisible ? ActiveTabName : null);
        var fingerprint = PrecheckOrderRule.Fingerprint(request, ReadyBySetting);
        // A hold that still matches the check already has its number.
        if (_precheckOrders.TryGetValue(_activeTabId, out var held) && held.Fingerprint == fingerprint)
            return (true, held.OrderNumber);
        DropPrecheckHold(_activeTabId);

        ApiResult<OrderDto> created;
        try { created = await CreateWithinBudgetAsync(WithRequestKey(request)); }
        catch (Exception) { return (false, null); }
        if (!created.IsSuccess || created.Data is not { } order) return (false, null);

        var hold = new OrderDraftPrecheck(_activeTabId, order.Id, order.OrderNumber.ToString(), fingerprint,
            DateTime.UtcNow, _profile.CurrentUser?.Id);
        _precheckOrders[_activeTabId] = hold;
        SaveDraft();
        return (true, hold.OrderNumber);
    }

    /// <summary>
    /// Takes the order held for the active check, when the check is still the one it was booked
    /// for. A check changed since sends as a new order; a hold that cannot be read stops the send.
    /// </summary>
    private async Task<PrecheckTake> TakePrecheckOrderAsync(CreateOrderRequest request)
    {
        if (!_precheckOrders.TryGetValue(_activeTabId, out var hold)) return PrecheckTake.None;
        if (hold.Fingerprint != PrecheckOrderRule.Fingerprint(request, ReadyBySetting))
        {
            DropPrecheckHold(_activeTabId);
            return PrecheckTake.None;
        }

        ApiResult<OrderDto> read;
        try { read = await _orderService.GetByIdAsync(hold.OrderId); }
        catch (Exception ex) { read = ApiResult<OrderDto>.Failure(Contracts.Common.ErrorCode.NetworkUnreachable, ex.Message); }

        if (read is { IsSuccess: true, Data: { } order } && IsUntouched(order))
        {
            _precheckOrders.Remove(_activeTabId);
            // What the kitchen already got for it travels with the order.
            if (hold.KitchenPrinted is { } printed) _kitchenPrinted = (order.Id, printed);
            return new PrecheckTake(true, order, hold);
        }
        // Gone, or taken over elsewhere: the check goes out as a new order.
        if (read.IsSuccess || IsNotFound(read.ErrorCode))
        {
            DropPrecheckHold(_activeTabId);
            return PrecheckTake.None;
        }
        SubmitError = string.IsNullOrEmpty(read.ErrorMessage) ? _localization["toast.networkError"] : read.ErrorMessage;
        return PrecheckTake.Stop;
    }

    /// <summary>Puts a taken hold back for its check, in memory and in the saved draft.</summary>
    private async Task RestoreHoldAsync(OrderDraftPrecheck hold)
    {
        _precheckOrders[hold.CheckId] = hold;
        try
        {
            await EditOwnDraftAsync(WithPrecheckHold(hold, _profile.OrganizationSlug));
        }
        catch (Exception)
        {
            // Local file write; the hold stays in memory.
        }
    }

    /// <summary>
    /// Forgets a check's hold. Its order stays on the server, so it is filed as left behind to be
    /// settled.
    /// </summary>
    private void DropPrecheckHold(Guid tabId)
    {
        if (!_precheckOrders.Remove(tabId, out var hold)) return;
        Abandon(hold.OrderId, null, hold.KitchenPrinted);
        SettleAbandonedOrdersInBackground();
    }

    private void DropAllPrecheckHolds()
    {
        foreach (var tabId in _precheckOrders.Keys.ToList()) DropPrecheckHold(tabId);
    }
}
