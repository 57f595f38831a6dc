using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Api.Core;
using DraneTro.Contracts.Order;
using DraneTro.Core;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.ViewModels;

namespace DraneTro.Mobile.ViewModels.Shell.VirtualRegister;

/// <summary>
/// Eine Bestellposition für die virtuelle Kasse mit Status-Aktionen und
/// Fehlerhinweis; "Fertig" und "Entfernen" laufen über eine Bestätigung.
/// </summary>
public partial class OrderItemRow : ObservableObject
{
    /// <summary>
    /// Resolved on every access rather than stored, so each text lookup goes through the dependency
    /// resolver.
    /// </summary>
    private static ILocalizationService Localization =>
        DependencyResolver.GetService<ILocalizationService>();

    private readonly OrdersActiveViewModel active;
    private readonly VirtualRegisterViewModel parent;
    private readonly OrderDto check;
    private readonly OrderItemDto item;

    public OrderItemRow(OrdersActiveViewModel active, VirtualRegisterViewModel parent, OrderDto check, OrderItemDto item)
    {
        this.active = active;
        this.parent = parent;
        this.check = check;
        this.item = item;
    }

    /// <summary>
    /// Liefert die ganze Bestellposition.
    /// </summary>
    public OrderItemDto Item => item;

    public OrderItemStatus Status => item.Status;

    /// <summary>Menge mit vorangestelltem Malzeichen, z.B. "×2".</summary>
    public string Quantity => $"×{item.Quantity}";

    public string Name => item.Name;
    public decimal TotalPrice => item.TotalPrice;

    /// <summary>Der Gang dieser Position wartet noch.</summary>
    public bool IsCourseWaiting => OrdersActiveViewModel.IsCourseWaiting(check, item);

    /// <summary>Kursnummer als "Gang N" (leer ohne Kurs).</summary>
    public string CourseLabel =>
        OrdersActiveViewModel.CourseTagOf(check, item) is { } course
            ? Localization.Format("orders.course.label", course)
            : string.Empty;

    /// <summary>Die Position hat einen Gang (ihr Kurs-Tag wird gezeigt).</summary>
    public bool HasCourse => OrdersActiveViewModel.CourseTagOf(check, item) is not null;

    public string? Notes => item.Notes;
    public bool HasNote => !string.IsNullOrWhiteSpace(item.Notes);

    /// <summary>Abgelehnte Position mit Begründung.</summary>
    public bool HasRejectionNote => item.Status == OrderItemStatus.Rejected &&
                                    !string.IsNullOrWhiteSpace(item.RejectionNote);

    public string RejectionText => HasRejectionNote
        ? $"{Localization["ordersActive.item.rejectionNote"]}: {item.RejectionNote}"
        : string.Empty;

    // Rabatt der Position, beim ersten Zugriff berechnet und gecacht.
    private decimal? _discount;

    /// <summary>
    /// Rabatt der Position (Karte + Coupon). Modifier-Positionen erhalten keinen.
    /// </summary>
    public decimal Discount => _discount ??= item.IsModifierLine
        ? 0
        : active.ItemCardDiscount(item, active.CardForCheck(check)) + active.ItemCouponDiscount(check, item);

    /// <summary>
    /// The discount is computed on first read and never recomputed for this row, so later card or
    /// coupon changes need a new row. Example: TotalPrice 12.50 with Discount 2.50 gives NetPrice
    /// 10.00. Modifier lines always report 0, so HasDiscount is false for them.
    /// </summary>
    public bool HasDiscount => Discount > 0;

    /// <summary>Position abzgl. Karten-/Coupon-Rabatt.</summary>
    public decimal NetPrice => item.TotalPrice - Discount;

    /// <summary>
    /// Ob auf die Position überhaupt eine Aktion angeboten wird (nicht bei
    /// Modifier-Positionen, nicht im schreibgeschützten Beleg, nicht während der
    /// Beleg in der Warteschlange steht).
    /// </summary>
    private bool Actionable =>
        !item.IsModifierLine &&
        !OrdersActiveViewModel.IsReadOnlyCheck(check) &&
        !active.IsQueued(check.Id);

    /// <summary>
    /// ReadyForRelease is accepted as well as Ordered. Every action is hidden for modifier lines,
    /// read-only checks and checks still in the queue.
    /// </summary>
    public bool CanMarkReady => Actionable &&
                                item.Status is OrderItemStatus.Pending or OrderItemStatus.InProgress;

    public bool CanDeliver => Actionable && item.Status == OrderItemStatus.Ready;

    /// <summary>Nur zurückgestellte Artikel können fortgesetzt werden.</summary>
    public bool CanResume => Actionable && item.Status == OrderItemStatus.Postponed;

    /// <summary>Nur abgelehnte Positionen können entfernt werden.</summary>
    public bool CanRemove => Actionable && item.Status == OrderItemStatus.Rejected;

    /// <summary>
    /// Shows the last failed action for this row. The generated Error property raises change
    /// notification for the view.
    /// </summary>
    [ObservableProperty]
    private string? _error;

    /// <summary>
    /// The request runs only after the user confirms. Cancelling leaves Error and the item
    /// untouched.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanMarkReady))]
    private void MarkReady() => parent.RequestConfirm("ordersActive.markReady.message",
        "ordersActive.markReady.confirm", async () =>
        {
            // Cleared first so an earlier failure disappears while the new request is pending.
            Error = null;
            ApiResult<OrderDto> result = await active.MarkItemReadyAsync(check.Id, item.Id);
            if (!result.IsSuccess)
            {
                // On success Error stays null. The message comes from the API result and may
                // itself be null.
                Error = result.ErrorMessage;
            }
        });

    // Ausliefern und Fortsetzen laufen ohne Bestätigung.
    [RelayCommand(CanExecute = nameof(CanDeliver))]
    private async Task Deliver()
    {
        // Deliver and Resume skip the confirmation and clear any earlier error before calling the
        // API.
        Error = null;
        ApiResult<OrderDto> result = await active.DeliverItemAsync(check.Id, item.Id);
        if (!result.IsSuccess)
        {
            Error = result.ErrorMessage;
        }
    }

    [RelayCommand(CanExecute = nameof(CanResume))]
    private async Task Resume()
    {
        Error = null;
        ApiResult<OrderDto> result = await active.ResumeItemAsync(check.Id, item.Id);
        if (!result.IsSuccess)
        {
            Error = result.ErrorMessage;
        }
    }

    /// <summary>
    /// Only rejected items reach this command, and it runs only after the user confirms.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanRemove))]
    private void Remove() => parent.RequestConfirm("ordersActive.removeItem.message",
        "ordersActive.removeItem.confirm", async () =>
        {
            // Error is not cleared first, so an earlier message stays visible until this call
            // fails or the row is replaced.
            ApiResult<OrderDto> result = await active.RemoveItemAsync(check.Id, item.Id);
            if (!result.IsSuccess)
            {
                Error = result.ErrorMessage;
            }
        });
}
