using DraneTro.Core.Services.Printing;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class OrderEntryViewModel
{
    private async Task ShowPreCheckAsync()
    {
        if (CanPrintPreCheck)
        {
            string? waiter = _auth.CurrentUser is { } u ? $"{u.FirstName} {u.LastName}".Trim() : null;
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
                    _settings.IsPreCheckBigNumberEnabled, IsPagerVisible && int.TryParse(PagerText, out var pager) && pager > 0 ? pager : null,
                    new LocalPreCheckLabels(_loc["print.preview.type.preCheck"], _loc["print.preview.notFiscal"], _loc["print.preview.order"],
                        _loc["print.preview.table"], _loc["orders.pager.label"], _loc["print.preview.subtotal"], _loc["orders.receipt.summary.tax"],
                        _loc["coupon.list.discount"], _loc["print.preview.total"]));
            // A big order number needs a real number, so one is reserved first; if reservation
            // fails nothing is printed and no error is set.
            if (preCheck.BigOrderNumber && preCheck.OrderNumber is null)            // крупный номер, а номера ещё нет —
            {                                                                       //   доберём его перед самой печатью
                if (await ReservePrecheckOrderAsync() is (true, var number))
                    preCheck = preCheck with { OrderNumber = number };
                else return;                                                        // номер не получен — не печатаем
            }
            var printed = await _printQueue.PrintPreCheckAsync(preCheck);
            // A failed print sets SubmitError; a successful one clears any earlier error.
            SubmitError = printed ? null : _loc.Format("orders.precheck.failed");
        }
    }
}
