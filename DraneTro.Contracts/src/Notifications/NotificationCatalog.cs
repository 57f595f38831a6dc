using System.Collections.Generic;

namespace DraneTro.Contracts.Notifications;

/// <summary>
/// Per-event notification shape: what kind of alert it is, how loud, where a tap lands, and who the server
/// fans it out to. Organization-independent — it describes the event, not any org's switches. The server
/// resolves <see cref="EventShape.Audiences"/> into the recipient set using assignments and memberships;
/// clients never make that decision (which leaks org membership of a Security or Staff event, or its
/// existence, to any client that holds the event's permission).
/// </summary>
public static class NotificationCatalog
{
    /// <summary>Shape for <paramref name="event"/>. An event without a row resolves to Orders/Default/no route/role fan-out.</summary>
    public static EventShape Shape(NotificationEvent @event)
        => Shapes.TryGetValue(@event, out var shape) ? shape : new EventShape(NotificationCategory.Orders, NotificationPriority.Default, Route: null, NotificationAudience.Roles);

    /// <summary>Every event with an authored shape (the preferences matrix's row set).</summary>
    public static IReadOnlyCollection<NotificationEvent> All => Shapes.Keys;

    /// <summary>The shape of one event.</summary>
    /// <param name="Category">The UI bucket the event is listed under.</param>
    /// <param name="Priority">How loudly the client renders it. Server-set, unlike the lifecycle state.</param>
    /// <param name="Route">
    /// What a tap opens, as a portable client-side path the DraneTro client resolves itself (not a deep link).
    /// <c>null</c> for events with no deep target — e.g. <see cref="NotificationEvent.FiscalReceiptPrintFailed"/>:
    /// there is nothing to resume, so the tap just dismisses.
    /// </param>
    /// <param name="Audiences">Who the alert is fanned out to. Defaults to the roles holding the event's permission.</param>
    public record EventShape(
        NotificationCategory Category,
        NotificationPriority Priority,
        string? Route,
        NotificationAudience Audiences = NotificationAudience.Roles);

    private static readonly Dictionary<NotificationEvent, EventShape> Shapes = new()
    {
        [NotificationEvent.ItemRejected] = new(NotificationCategory.Orders, NotificationPriority.High,
            "/orders/active", NotificationAudience.Actor | NotificationAudience.Roles),
        [NotificationEvent.ItemReady] = new(NotificationCategory.Orders, NotificationPriority.High,
            "/orders/active", NotificationAudience.Actor | NotificationAudience.Roles),
        [NotificationEvent.ItemDeadlineApproaching] = new(NotificationCategory.Orders, NotificationPriority.High,
            "/orders/active", NotificationAudience.Actor | NotificationAudience.Roles),
        [NotificationEvent.QrOrderArrived] = new(NotificationCategory.Orders, NotificationPriority.Critical,
            "/orders/pending", NotificationAudience.Roles),
        [NotificationEvent.QrAgeCheckRequired] = new(NotificationCategory.Orders, NotificationPriority.Critical,
            "/orders/pending", NotificationAudience.Roles),
        [NotificationEvent.DeliveryOrderReceived] = new(NotificationCategory.Delivery, NotificationPriority.Critical,
            "/delivery/orders", NotificationAudience.Roles),
        [NotificationEvent.DeliveryHandoffFailed] = new(NotificationCategory.Delivery, NotificationPriority.Critical,
            "/delivery/orders", NotificationAudience.Roles),
        [NotificationEvent.DeliveryPlatformError] = new(NotificationCategory.Delivery, NotificationPriority.Critical,
            "/delivery/connections", NotificationAudience.Roles),
        [NotificationEvent.KitchenTicketPrintFailed] = new(NotificationCategory.Kitchen, NotificationPriority.Critical,
            "/settings/printers", NotificationAudience.Roles),
        [NotificationEvent.FiscalReceiptPrintFailed] = new(NotificationCategory.Orders, NotificationPriority.Critical,
            "/orders/active", NotificationAudience.Actor | NotificationAudience.Roles),
        [NotificationEvent.DeviceApprovalRequested] = new(NotificationCategory.Security, NotificationPriority.High,
            "/settings/feature-access", NotificationAudience.Roles),
        [NotificationEvent.StaffApprovalPending] = new(NotificationCategory.Staff, NotificationPriority.High,
            "/staff/users", NotificationAudience.Roles),
        [NotificationEvent.ItemOutOfStock] = new(NotificationCategory.Inventory, NotificationPriority.High,
            "/inventory/stock", NotificationAudience.Roles),
        [NotificationEvent.ReservationNoShow] = new(NotificationCategory.Reservations, NotificationPriority.Default,
            "/reservations/reservating", NotificationAudience.Roles),
        [NotificationEvent.InvoiceKsefHeld] = new(NotificationCategory.Invoicing, NotificationPriority.High,
            "/invoices?view=attention", NotificationAudience.Roles),
        [NotificationEvent.InvoiceKsefRejected] = new(NotificationCategory.Invoicing, NotificationPriority.High,
            "/invoices?view=attention", NotificationAudience.Roles),
        [NotificationEvent.KsefCredentialExpiring] = new(NotificationCategory.Invoicing, NotificationPriority.High,
            "/invoices/configuration", NotificationAudience.Roles),
        [NotificationEvent.PurchaseInvoicesArrived] = new(NotificationCategory.Invoicing, NotificationPriority.Default,
            "/invoices/purchases", NotificationAudience.Roles),
        [NotificationEvent.OnlineOrderReceived] = new(NotificationCategory.OnlineOrders, NotificationPriority.Critical,
            "/online/orders", NotificationAudience.Roles),
        [NotificationEvent.OnlineAgeCheckRequired] = new(NotificationCategory.OnlineOrders, NotificationPriority.Critical,
            "/online/orders", NotificationAudience.Roles),
        [NotificationEvent.OnlineRefundFailed] = new(NotificationCategory.OnlineOrders, NotificationPriority.High,
            "/online/orders", NotificationAudience.Roles),
        [NotificationEvent.OnlineOrderAcceptDeadlineSoon] = new(NotificationCategory.OnlineOrders, NotificationPriority.Critical,
            "/online/orders", NotificationAudience.Roles),
        [NotificationEvent.OnlineOrderAutoRejected] = new(NotificationCategory.OnlineOrders, NotificationPriority.High,
            "/online/orders", NotificationAudience.Roles),
        [NotificationEvent.OnlineItemRejected] = new(NotificationCategory.OnlineOrders, NotificationPriority.High,
            "/online/orders", NotificationAudience.Roles),
        [NotificationEvent.OnlineDeliveryReady] = new(NotificationCategory.OnlineOrders, NotificationPriority.Default,
            "/online/orders", NotificationAudience.Roles),
        [NotificationEvent.OnlineDeliveryAssigned] = new(NotificationCategory.OnlineOrders, NotificationPriority.High,
            "/online/orders", NotificationAudience.Subject | NotificationAudience.Roles),
        [NotificationEvent.OnlineOrderOverdue] = new(NotificationCategory.OnlineOrders, NotificationPriority.High,
            "/online/orders", NotificationAudience.Roles),
        [NotificationEvent.OnlineOrderNotCollected] = new(NotificationCategory.OnlineOrders, NotificationPriority.Default,
            "/online/orders", NotificationAudience.Roles),
        [NotificationEvent.OnlineRefundUnconfirmed] = new(NotificationCategory.OnlineOrders, NotificationPriority.Default,
            "/online/orders", NotificationAudience.Roles),
        [NotificationEvent.OnlinePaymentMismatch] = new(NotificationCategory.OnlineOrders, NotificationPriority.High,
            "/online/orders", NotificationAudience.Roles),
        [NotificationEvent.OnlinePaymentsUnavailable] = new(NotificationCategory.OnlineOrders, NotificationPriority.Critical,
            "/online/configuration", NotificationAudience.Roles),
        [NotificationEvent.OnlineSmsLimitReached] = new(NotificationCategory.OnlineOrders, NotificationPriority.Default,
            "/online/configuration", NotificationAudience.Roles),
    };
}
