/*
 * Wraps one open order in the virtual register as a row view model, deriving labels, totals,
 * badges and action availability from the order's items, payment status, status and type.
 * Per-order state such as expansion, the offline queue, totals, permissions and every mutation
 * lives in OrdersActiveViewModel and is looked up by Check.Id. The parent VirtualRegisterViewModel
 * opens the payment sheet and the confirmation dialogs. Several totals and lists are cached on
 * first read, so they reflect the Check the row was built with. Commands report failures through
 * PayError.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.Order;
using DraneTro.Core;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.OnlineOrdering;
using DraneTro.Core.ViewModels;
using DraneTro.Lib.Services;

namespace DraneTro.Mobile.ViewModels.Shell.VirtualRegister;

/// <summary>Otwarte zamówienie w rejestrze. Klik rozwija/zwija pozycje
/// inline — pozycje ładują się dopiero po rozwinięciu.</summary>
public partial class OpenCheckRow : ObservableObject
{
    /// <summary>
    /// Source of per-order state and performer of every action; the row itself stores only the
    /// order and a few cached values.
    /// </summary>
    private readonly OrdersActiveViewModel _active;
    private readonly VirtualRegisterViewModel _parent;
    private static ILocalizationService Localization => DependencyResolver.GetService<ILocalizationService>();
    public OpenCheckRow(OrdersActiveViewModel active, VirtualRegisterViewModel parent, OrderDto check)
    { _active = active; _parent = parent; Check = check; }

    private static ModuleService Modules => DependencyResolver.GetService<ModuleService>();

    public OrderDto Check { get; }
    /// <summary>
    /// Expansion is held by _active keyed by Check.Id rather than in this row, so ToggleExpand must
    /// raise the change notification itself.
    /// </summary>
    public bool IsExpanded => _active.IsExpanded(Check.Id);
    /// <summary>Nazwa rachunku; fallback numer.</summary>
    public string Label => Check.CheckName ?? Localization["ordersActive.check"] + " " + Number;
    /// <summary>Zamówienie z kolejki offline (jeszcze niewysłane) — numer
    /// tymczasowy, bez przycisków akcji.</summary>
    public bool IsQueued => _active.IsQueued(Check.Id);
    /// <summary>
    /// A temporary number from the offline queue takes precedence over the server OrderNumber; the
    /// invariant culture keeps the digits culture-neutral.
    /// </summary>
    public string Number => _active.QueuedNumber(Check.Id) ?? Check.OrderNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);
    /// <summary>
    /// Empty for orders that are not queued, so the status text only appears for unsent orders.
    /// </summary>
    public string QueuedStatus => IsQueued ? Localization.Format("ordersActive.offline.notSent", Number) : string.Empty;
    /// <summary>
    /// Converts CreatedAt to device local time and shows 24-hour hours and minutes, e.g. 14:05.
    /// </summary>
    public string Time => Check.CreatedAt.ToLocalTime().ToString("HH:mm", System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>Licznik pozycji postponowanych (odłożonych, kuchnia je
    /// pomija do kursu) — badge w głowie rachunku.</summary>
    public int PostponedCount => Check.Items.Count(i => i.Status == OrderItemStatus.Postponed);
    public bool HasPostponed => PostponedCount > 0;

    public bool HasReady => Check.Items.Any(i => i.Status == OrderItemStatus.Ready);

    private decimal? _displayTotal;
    /// <summary>
    /// Computed by _active on first read and then reused, so later changes to the order are not
    /// reflected in this row.
    /// </summary>
    public decimal DisplayTotal => _displayTotal ??= _active.DisplayTotal(Check);

    /// <summary>
    /// Total and expanded items are mutually exclusive: the total is hidden while the row is
    /// expanded.
    /// </summary>
    public bool ShowTotal => !IsExpanded;

    // Pozycje: lazy.
    public IReadOnlyList<OrderItemRow> Items => field ??=
        Check.Items.OrderBy(i => i.IsModifierLine ? 1 : 0)
             .Select(i => new OrderItemRow(_active, _parent, Check, i)).ToList();

    /// <summary>
    /// Reads Check.Items directly, so checking for emptiness does not build the lazy OrderItemRow
    /// list, which puts modifier lines after the other lines.
    /// </summary>
    public bool HasNoItems => Check.Items.Count == 0;

    public decimal SubTotal => Check.SubTotal;                    // suma linii
    private decimal? _cardDiscount;
    /// <summary>
    /// Cached like DisplayTotal; HasCardDiscount is true only for a strictly positive amount.
    /// </summary>
    public decimal CardDiscount => _cardDiscount ??= _active.TotalCardDiscount(Check);
    public bool HasCardDiscount => CardDiscount > 0;
    /// <summary>Wiersze slipu per aplikacja kuponu.</summary>
    public IReadOnlyList<CheckSummaryLine> CouponLines => field ??=
        _active.CouponRows(Check)
               .Select(((string Name, decimal Amount) r) => new CheckSummaryLine(Localization["orders.receipt.summary.couponDiscount"] + " · " + r.Name, r.Amount))
               .ToList();
    /// <summary>
    /// Empty when the tax module is off; otherwise one line per rate, labelled with the
    /// tax-included key for tax-inclusive orders, e.g. rate 23 gives "(23%)" after the label with
    /// that group's tax amount.
    /// </summary>
    public IReadOnlyList<CheckSummaryLine> TaxLines => field ??=
        !Modules.IsTaxEnabled ? new List<CheckSummaryLine>()
        : _active.TaxGroups(Check)
               .Select(((decimal Rate, decimal TaxAmount) t) => new CheckSummaryLine(
                   $"{Localization[Check.IsTaxInclusive ? "orders.receipt.summary.tax.included" : "orders.receipt.summary.tax"]} ({t.Rate}%)", t.TaxAmount))
               .ToList();

    // Chip NIP gdy rachunek ma przypisany NIP nabywcy.
    public string? CustomerNip => Check.CustomerNip;
    /// <summary>
    /// A whitespace-only NIP counts as absent, while CustomerNip still returns the raw value.
    /// </summary>
    public bool HasNip => !string.IsNullOrWhiteSpace(Check.CustomerNip);

    public bool IsPaid => Check.PaymentStatus == PaymentStatus.Paid;

    // Pozycja odrzucona przez KDS (Rejected) → zakończ zamówienie bez płatności.
    private bool HasRejected => Check.Items.Any(i => i.Status == OrderItemStatus.Rejected);

    public bool IsRefundOrder => Check.Type == OrderType.Refund;

    public bool IsAwaitingOnline => OrdersActiveViewModel.IsReadOnlyCheck(Check);

    /// <summary>
    /// An order with any Rejected item cannot be paid; such an order is finished through Complete
    /// or, if already paid, Refund.
    /// </summary>
    public bool CanPay => _active.CanPayCheck(Check) && !IsPaid && !HasRejected && !IsRefundOrder;

    /// <summary>Zakończ zamówienie ze statusem rejected — tylko gdy nieopłacone
    /// i ma pozycje Rejected.</summary>
    public bool CanComplete => !IsPaid && HasRejected && Check.Status == OrderStatus.Ready;

    /// <summary>
    /// Refund applies only to paid orders that contain a Rejected item.
    /// </summary>
    public bool CanRefund => _active.CanRefund && IsPaid && HasRejected;

    // Anulacja tylko zamówienia nieopłaconego; po obciążeniu zostaje Refund.
    public bool CanCancel => _active.CanCancel && !IsPaid && !IsRefundOrder && !IsAwaitingOnline && !IsQueued
                             && Check.Status != OrderStatus.Completed && Check.Status != OrderStatus.Cancelled;

    /// <summary>
    /// Anuluj tylko gdy w zamówieniu nie ma dań w preparacji (KDS) —
    /// inaczej gotują dalej. Odrzucone (Rejected) nie blokują.
    /// </summary>
    public bool CanCancelNow => CanCancel && !Check.Items.Any(i => i.Status == OrderItemStatus.InProgress);

    /// <summary>Zamknięcie zamówienia zwrotu.</summary>
    public bool CanCloseRefund => _active.CanRefund && IsRefundOrder;

    /// <summary>Zamówienie zwrotu właśnie się zamyka — disabled.</summary>
    public bool IsClosingRefund => _active.ClosingRefundId == Check.Id;

    // Zamówienie zwrotu nie pokazuje badge'a "opłacone" ani liczby gości.
    public bool ShowPaidBadge => IsPaid && !IsRefundOrder;

    // Liczba gości — domyślnie 1.
    public int Guests => Check.GuestCount ?? 1;
    public bool ShowGuests => !IsRefundOrder;
    /// <summary>
    /// Guest editing is blocked for paid, refund, online-awaiting and queued orders.
    /// </summary>
    public bool CanEditGuests => _active.CanEditOrder && !IsPaid && !IsRefundOrder && !IsAwaitingOnline && !IsQueued;
    // Min 1 gość, maks 999.
    private bool CanGuestsDown => CanEditGuests && Guests > 1;
    private bool CanGuestsUp => CanEditGuests && Guests < 999;

    [RelayCommand(CanExecute = nameof(CanGuestsDown))]
    private Task GuestsDown() => SetGuestsAsync(Guests - 1);

    [RelayCommand(CanExecute = nameof(CanGuestsUp))]
    private Task GuestsUp() => SetGuestsAsync(Guests + 1);

    /// <summary>
    /// Guests is read from Check.GuestCount, so a successful call does not change the count shown
    /// by this row.
    /// </summary>
    private async Task SetGuestsAsync(int count)
    {
        // A null result passes the pattern check silently; only an explicit failure sets PayError.
        var r = await _active.SetGuestCountAsync(Check.Id, count);
        if (r is { IsSuccess: false }) PayError = r.ErrorMessage;
    }

    /// <summary>
    /// Both IsExpanded and ShowTotal depend on the toggled state, hence both notifications.
    /// </summary>
    [RelayCommand] private void ToggleExpand() { _active.ToggleCheck(Check.Id); OnPropertyChanged(nameof(IsExpanded)); OnPropertyChanged(nameof(ShowTotal)); }

    // ── Akcje rachunku ──
    [ObservableProperty] private string? _payError;

    [RelayCommand(CanExecute = nameof(CanPay))]
    private Task Pay() => _parent.OpenPaymentSheet(Check.Id);

    [RelayCommand(CanExecute = nameof(CanComplete))]
    private async Task Complete()
    {
        // Unlike SetGuestsAsync, the result here is dereferenced without a null check.
        var r = await _active.CompleteOrderAsync(Check.Id);
        if (!r.IsSuccess) PayError = r.ErrorMessage;
    }

    [RelayCommand(CanExecute = nameof(CanRefund))]
    private void Refund() => _parent.RequestConfirm("ordersActive.refund.message", "ordersActive.refund.confirm", async () =>
    {
        // The refund runs inside the callback handed to the parent's confirmation request,
        // together with the message and confirm-button keys.
        var r = await _active.CreateRefundOrderAsync(Check.Id);
        if (!r.IsSuccess) PayError = r.ErrorMessage;
    });

    [RelayCommand(CanExecute = nameof(CanCancelNow))]
    private void Cancel() => _parent.RequestConfirm("ordersActive.reject.message", "ordersActive.reject.confirm", async () =>
    {
        // Rejection errors go through GuestErrorText with the error code and a localization
        // lookup, instead of showing the raw message.
        var r = await _active.RejectOrderAsync(Check.Id);
        if (!r.IsSuccess) PayError = GuestErrorText.For(r.ErrorCode, r.ErrorMessage, key => Localization[key]);
    });

    public bool CanStartNextCourse => _active.CanStartNextCourse(Check) && !IsQueued;

    [RelayCommand(CanExecute = nameof(CanStartNextCourse))]
    private async Task StartNextCourse()
    {
        // Checks are ordered: already started warns, a failed result shows its message or a
        // generic fallback, then stations whose ticket did not print are listed with empty names
        // replaced by a no-station label; a null outcome or plain success shows nothing.
        var outcome = await _active.StartNextCourseAsync(Check.Id);
        var toast = DependencyResolver.GetService<IToastService>();
        if (outcome?.AlreadyStarted == true)
            toast.ShowWarning(Localization["ordersActive.nextCourse.alreadyStarted"]);
        else if (outcome?.Result is { IsSuccess: false } r)
            toast.ShowError(r.ErrorMessage ?? Localization["ordersActive.error.actionFailed"]);
        else if (outcome?.TicketNotPrinted is { Count: > 0 } stations)
            toast.ShowWarning(string.Format(Localization["ordersActive.nextCourse.ticketNotPrinted"],
                string.Join(", ", stations.Select(s => s.Length == 0 ? Localization["ordersActive.nextCourse.noStation"] : s))));
    }

    [RelayCommand(CanExecute = nameof(CanCloseRefund))]
    private async Task CloseRefund()
    {
        // Like SetGuestsAsync, only an explicit failure sets PayError.
        var r = await _active.CloseRefundOrderAsync(Check.Id);
        if (r is { IsSuccess: false }) PayError = r.ErrorMessage;
    }

}
