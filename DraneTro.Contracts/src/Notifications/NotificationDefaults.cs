/*
 * Gives each notification event a default delivery rule: its channels, its audience, which role
 * permissions qualify recipients, and whether the toggle starts on. For looks the event up in the
 * private Rules table. An event with no row gets an enabled rule that delivers in-app only to the
 * actor, with Permission.None. This table is kept apart from NotificationCatalog's shapes, and
 * each has its own fallback. An event listed in only one of them therefore gets the other's
 * default: here in-app to the actor, there Orders/Default with role fan-out.
 */
using System.Collections.Generic;
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Notifications;

/// <summary>
/// Default notification routing per event.
/// The client resolves the actual toggle value per <c>(actor, organization, membership, event)</c>:
/// explicit preference first (a deliberate "off" is honored), otherwise these defaults with the
/// permission check applied. Organization-level enablement is still enforced server-side at delivery.
/// </summary>
public static class NotificationDefaults
{
    /// <summary>Default rule for an event; events without a rule are in-app only to the actor.</summary>
    public static Rule For(NotificationEvent @event)
        => Rules.TryGetValue(@event, out var rule)
            ? rule
            : new Rule(NotificationChannel.InApp, NotificationAudience.Actor, Permission.None);

    /// <summary>
    /// Exposes the Rules dictionary's live key collection through a read-only interface, so callers
    /// cannot add or remove events through it. Enumeration order is whatever the dictionary yields,
    /// not the order the rows are written in. An event missing from Rules is left out of this set,
    /// even though For still answers it with the in-app, actor-only fallback.
    /// </summary>
    public static IReadOnlyCollection<NotificationEvent> All => Rules.Keys;

    /// <param name="Channels">Default channels the alert goes out on.</param>
    /// <param name="Audience">Who receives alerts for this event.</param>
    /// <param name="RolePermissions">Roles holding any of these permissions may receive the alert (<see cref="NotificationAudience.Roles"/>).</param>
    /// <param name="IsEnabled">Whether the toggle defaults to on.</param>
    public record Rule(
        NotificationChannel Channels,
        NotificationAudience Audience,
        Permission RolePermissions = Permission.None,
        bool IsEnabled = true);

    /// <summary>
    /// One row per event. Channels and permissions are flag values combined with |, and per the
    /// Rule docs a role qualifies if it holds any one of the listed permissions. No row passes
    /// IsEnabled, so every default here starts switched on. Rows whose audience is only Actor or
    /// Subject leave RolePermissions at Permission.None. One example is OnlineDeliveryAssigned,
    /// which goes in-app plus push to the Subject alone. PurchaseInvoicesArrived,
    /// OnlineOrderNotCollected and OnlineSmsLimitReached list InApp without Push, so by default
    /// holders of their permission see them only in the app.
    /// </summary>
    private static readonly Dictionary<NotificationEvent, Rule> Rules = new()
    {
        [NotificationEvent.ItemRejected] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Actor),
        [NotificationEvent.ItemReady] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Actor),
        [NotificationEvent.ItemDeadlineApproaching] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Actor),
        [NotificationEvent.QrOrderArrived] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.CreateOrder | Permission.EditOrder),
        [NotificationEvent.QrAgeCheckRequired] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.CreateOrder | Permission.EditOrder),
        [NotificationEvent.DeliveryOrderReceived] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.ManageDeliveryOrders),
        [NotificationEvent.DeliveryHandoffFailed] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.AllDeliveryPermissions),
        [NotificationEvent.DeliveryPlatformError] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.ManageDeliveryIntegrations),
        [NotificationEvent.KitchenTicketPrintFailed] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.ManageStations | Permission.ManageOrganization),
        [NotificationEvent.FiscalReceiptPrintFailed] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Actor | NotificationAudience.Roles,
            Permission.ManageOrganization),
        [NotificationEvent.DeviceApprovalRequested] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.ManageDevices),
        [NotificationEvent.StaffApprovalPending] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.ManageUsers),
        [NotificationEvent.ItemOutOfStock] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.CreateOrder | Permission.ManageStockMovements),
        [NotificationEvent.ReservationNoShow] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.ManageReservations),
        [NotificationEvent.InvoiceKsefHeld] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.IssueInvoices | Permission.ManageInvoices),
        [NotificationEvent.InvoiceKsefRejected] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.IssueInvoices | Permission.ManageInvoices),
        [NotificationEvent.KsefCredentialExpiring] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.ManageInvoices),
        [NotificationEvent.PurchaseInvoicesArrived] = new(
            NotificationChannel.InApp, NotificationAudience.Roles, Permission.ManageStockMovements),
        [NotificationEvent.OnlineOrderReceived] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.ManageOnlineOrders),
        [NotificationEvent.OnlineAgeCheckRequired] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.ManageOnlineOrders),
        [NotificationEvent.OnlineRefundFailed] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.ManageOnlineOrdering),
        [NotificationEvent.OnlineOrderAcceptDeadlineSoon] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.ManageOnlineOrders),
        [NotificationEvent.OnlineOrderAutoRejected] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.ManageOnlineOrders),
        [NotificationEvent.OnlineItemRejected] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.ManageOnlineOrders),
        [NotificationEvent.OnlineOrderOverdue] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.ManageOnlineOrders),
        [NotificationEvent.OnlineDeliveryReady] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.ManageOnlineOrders | Permission.DeliverOnlineOrders),
        [NotificationEvent.OnlineDeliveryAssigned] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Subject),
        [NotificationEvent.OnlineOrderNotCollected] = new(
            NotificationChannel.InApp, NotificationAudience.Roles, Permission.ManageOnlineOrdering),
        [NotificationEvent.OnlineRefundUnconfirmed] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.ManageOnlineOrdering),
        [NotificationEvent.OnlinePaymentMismatch] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.ManageOnlineOrdering),
        [NotificationEvent.OnlinePaymentsUnavailable] = new(
            NotificationChannel.InApp | NotificationChannel.Push, NotificationAudience.Roles,
            Permission.ManageOnlineOrdering),
        [NotificationEvent.OnlineSmsLimitReached] = new(
            NotificationChannel.InApp, NotificationAudience.Roles, Permission.ManageOnlineOrdering),
    };
}
