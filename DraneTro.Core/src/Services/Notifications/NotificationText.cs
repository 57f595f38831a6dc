using System.Globalization;
using DraneTro.Contracts.Notifications;

namespace DraneTro.Core.Services.Notifications;

/// Client-side wording for a notification, over translation keys.
public static class NotificationText
{
    /// The body text of a notification, by its event.
    /// <param name="price">Formats an amount carried in invariant form in `n.Label` / `n.Detail`. Without one the raw text is shown.</param>
    public static string Body(NotificationDto n, Func<string, string> translate,
        CultureInfo? culture = null, DateTime? utcNow = null, Func<decimal, string>? price = null) =>
        n.Event switch
        {
            NotificationEvent.ItemReady => Format(translate, "notifications.itemReady.body", n.ItemName, n.OrderNumber),
            NotificationEvent.ItemRejected => Format(translate, "notifications.itemRejected.body", n.ItemName, n.OrderNumber),
            NotificationEvent.ItemDeadlineApproaching =>
                Format(translate, "notifications.itemDeadlineApproaching.body",
                    n.ReadyByTime?.ToLocalTime().ToString("HH:mm", culture ?? CultureInfo.CurrentCulture) ?? "?", n.ItemName, n.OrderNumber),
            NotificationEvent.QrOrderArrived =>
                !string.IsNullOrWhiteSpace(n.Label)
                    ? Format(translate, "notifications.qrOrderArrived.body", n.OrderNumber, n.Label)
                    : Format(translate, "notifications.qrOrderArrived.bodyNoTable", n.OrderNumber),
            NotificationEvent.QrAgeCheckRequired =>
                !string.IsNullOrWhiteSpace(n.Label)
                    ? Format(translate, "notifications.qrAgeCheckRequired.body", n.OrderNumber, n.Label)
                    : Format(translate, "notifications.qrAgeCheckRequired.bodyNoTable", n.OrderNumber),
            NotificationEvent.OnlineAgeCheckRequired =>
                Format(translate, "notifications.onlineAgeCheckRequired.body", n.OrderNumber, n.Label),
            NotificationEvent.DeliveryOrderReceived =>
                Format(translate, "notifications.deliveryOrderReceived.body", n.Label),
            NotificationEvent.DeliveryHandoffFailed =>
                Format(translate, "notifications.deliveryHandoffFailed.body", n.Label),
            NotificationEvent.DeliveryPlatformError =>
                Format(translate, "notifications.deliveryPlatformError.body", n.Label),
            NotificationEvent.KitchenTicketPrintFailed =>
                translate("notifications.kitchenTicketPrintFailed.body"),
            NotificationEvent.FiscalReceiptPrintFailed =>
                translate("notifications.fiscalReceiptPrintFailed.body"),
            NotificationEvent.DeviceApprovalRequested =>
                Format(translate, "notifications.deviceApprovalRequested.body", n.Label),
            NotificationEvent.StaffApprovalPending =>
                Format(translate, "notifications.staffApprovalPending.body", n.Label),
            NotificationEvent.ItemOutOfStock =>
                Format(translate, "notifications.itemOutOfStock.body", n.Label),
            NotificationEvent.ReservationNoShow =>
                Format(translate, "notifications.reservationNoShow.body", n.Label),
            NotificationEvent.InvoiceKsefHeld =>
                Format(translate, "notifications.invoiceKsefHeld.body", n.Label),
            NotificationEvent.InvoiceKsefRejected =>
                Format(translate, "notifications.invoiceKsefRejected.body", n.Label),
            NotificationEvent.KsefCredentialExpiring =>
                Format(translate,
                    n.ReadyByTime is { } t && t <= (utcNow ?? DateTime.UtcNow)
                        ? "notifications.ksefCredentialExpiring.bodyExpired"
                        : "notifications.ksefCredentialExpiring.body",
                    n.ReadyByTime?.ToLocalTime().ToString("d", culture ?? CultureInfo.CurrentCulture) ?? "?"),
            NotificationEvent.OnlineOrderReceived =>
                Format(translate, "notifications.onlineOrderReceived.body", n.OrderNumber, n.Label),
            NotificationEvent.OnlineRefundFailed =>
                Format(translate, "notifications.onlineRefundFailed.body", n.OrderNumber,
                    price is not null && decimal.TryParse(n.Label, NumberStyles.Number, CultureInfo.InvariantCulture, out var refundAmount)
                        ? price(refundAmount) : n.Label),
            NotificationEvent.OnlineOrderAcceptDeadlineSoon =>
                Format(translate, "notifications.onlineOrderAcceptDeadlineSoon.body", n.OrderNumber, n.Label),
            NotificationEvent.OnlineOrderAutoRejected =>
                Format(translate, "notifications.onlineOrderAutoRejected.body", n.OrderNumber, n.Label),
            NotificationEvent.OnlineItemRejected =>
                Format(translate, "notifications.onlineItemRejected.body", n.Label ?? n.ItemName, n.OrderNumber),
            NotificationEvent.OnlineDeliveryReady =>
                Format(translate, "notifications.onlineDeliveryReady.body", n.OrderNumber, n.Label),
            NotificationEvent.OnlineDeliveryAssigned =>
                Format(translate, "notifications.onlineDeliveryAssigned.body", n.OrderNumber, n.Label),
            NotificationEvent.OnlineOrderOverdue =>
                Format(translate, "notifications.onlineOrderOverdue.body", n.OrderNumber, n.Label, n.Detail),
            NotificationEvent.OnlineOrderNotCollected =>
                Format(translate, "notifications.onlineOrderNotCollected.body", n.OrderNumber, n.Label),
            NotificationEvent.OnlineRefundUnconfirmed =>
                Format(translate, "notifications.onlineRefundUnconfirmed.body", n.OrderNumber, Priced(n.Label, price)),
            NotificationEvent.OnlinePaymentMismatch =>
                Format(translate, "notifications.onlinePaymentMismatch.body", n.OrderNumber, Priced(n.Label, price), Priced(n.Detail, price)),
            NotificationEvent.OnlinePaymentsUnavailable =>
                translate("notifications.onlinePaymentsUnavailable.body"),
            NotificationEvent.OnlineSmsLimitReached =>
                Format(translate, "notifications.onlineSmsLimitReached.body", n.Label),
            NotificationEvent.PurchaseInvoicesArrived =>
                translate("notifications.purchaseInvoicesArrived.body"),
            _ => n.Label ?? n.ItemName ?? string.Empty,
        };

    /// Grouping header for the page list — the key is built from the category's enum member name.
    public static string CategoryTitle(NotificationCategory category, Func<string, string> translate) =>
        translate($"notifCategory.{category}");

    /// An invariant amount formatted by <paramref name="price"/>, or the raw text when it can't be.
    private static string Priced(string? invariant, Func<decimal, string>? price)
        => price is not null && decimal.TryParse(invariant, NumberStyles.Number, CultureInfo.InvariantCulture, out var amount)
            ? price(amount) : invariant!;

    /// Fills the translated template for <paramref name="key"/> with <paramref name="args"/>.
    private static string Format(Func<string, string> translate, string key, params object?[] args)
        => string.Format(translate(key), args);
}
