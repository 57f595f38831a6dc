/*
 * Ten notification categories numbered 1–10; the zero default is not a member.
 */
namespace DraneTro.Contracts.Notifications;

public enum NotificationCategory
{
    Orders = 1,
    Kitchen = 2,
    Delivery = 3,
    Inventory = 4,
    Reservations = 5,
    Staff = 6,
    Security = 7,
    Account = 8,
    Invoicing = 9,
    OnlineOrders = 10,
}
