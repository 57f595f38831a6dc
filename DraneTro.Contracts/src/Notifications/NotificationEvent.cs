/*
 * Notification events numbered explicitly 1 through 32 with no gaps; each member's value comes
 * from its number, not its declaration order, so moving a line keeps its value while editing the
 * number changes it.
 */
namespace DraneTro.Contracts.Notifications;

public enum NotificationEvent
{
    ItemRejected = 1,
    ItemReady = 2,
    ItemDeadlineApproaching = 3,
    QrOrderArrived = 4,
    DeliveryOrderReceived = 5,
    DeliveryHandoffFailed = 6,
    DeliveryPlatformError = 7,
    KitchenTicketPrintFailed = 8,
    FiscalReceiptPrintFailed = 9,
    DeviceApprovalRequested = 10,
    StaffApprovalPending = 11,
    ItemOutOfStock = 12,
    ReservationNoShow = 13,
    InvoiceKsefHeld = 14,
    InvoiceKsefRejected = 15,
    KsefCredentialExpiring = 16,
    PurchaseInvoicesArrived = 17,
    /// <summary>
    /// Members 18 through 30 all begin with Online; 32 is the only later one that does.
    /// </summary>
    OnlineOrderReceived = 18,
    OnlineRefundFailed = 19,
    OnlineOrderAcceptDeadlineSoon = 20,
    OnlineOrderAutoRejected = 21,
    OnlineItemRejected = 22,
    OnlineDeliveryReady = 23,
    OnlineDeliveryAssigned = 24,
    OnlineOrderOverdue = 25,
    OnlineOrderNotCollected = 26,
    OnlineRefundUnconfirmed = 27,
    OnlinePaymentMismatch = 28,
    OnlinePaymentsUnavailable = 29,
    OnlineSmsLimitReached = 30,
    QrAgeCheckRequired = 31,
    OnlineAgeCheckRequired = 32,
}
