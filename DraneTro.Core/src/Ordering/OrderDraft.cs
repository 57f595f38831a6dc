using DraneTro.Contracts.Order;
using DraneTro.Contracts.Printer;

namespace DraneTro.Core.Ordering;

/// <summary>
/// The aggregate the order screen persists between sessions (ADR 0011):
/// guest checks (each with its lines and options), the active check, the
/// chosen order type and table/pager, and the save timestamp. Immutable; the
/// ViewModel rebuilds it from scratch whenever any of its parts change.
/// </summary>
public sealed record OrderDraft(
    IReadOnlyList<OrderDraftCheck> Checks,
    Guid ActiveCheckId,
    OrderType OrderType,
    Guid? TableId,
    string? TableName,
    string TableNumberText,
    string PagerText,
    DateTime SavedAt,
    /// <summary>Server order id of a half-sent (half locked) order, so retrying
    /// the send after an outage updates that server order instead of posting it
    /// twice (ADR 0023).</summary>
    Guid? PendingOrderId = null,
    /// <summary>Server check id of a half-sent check (a second charge of an
    /// already-sent order), therefore also retrievable as KDS prechecks
    /// (ADR 0026).</summary>
    Guid? PendingCheckId = null,
    /// <summary>Organization this draft belongs to — drafts are kept per
    /// organization (ADR 0007 / 0011).</summary>
    string? OrganizationSlug = null,
    /// <summary>Precheck orders the waiter was working on for the table when
    /// the draft was saved (ADR 0026) — each organization's in its own draft,
    /// so nothing disappears when filter or context changes.</summary>
    IReadOnlyList<OrderDraftPrecheck>? PrecheckOrders = null,
    /// <summary>Orders left behind at outcome 3 that still held unfired
    /// kitchen items (ADR 0026). The server list excludes exactly those, so
    /// this is how the waiter can finish firing them later — as device-local
    /// as the rest of this draft. At outcome 1, still inside the grace
    /// period, the server shows such an order itself and this stays empty.</summary>
    IReadOnlyList<OrderDraftAbandoned>? AbandonedOrders = null,
    /// <summary>Orders of <i>other</i> organizations saved on this device —
    /// kept stored for later visits (ADR 0007), so the leftover marker can
    /// show even while that organization is not selected.</summary>
    IReadOnlyList<OrderDraftForeign>? OtherOrganizations = null,
    /// <summary>Guests for guest-linked organizations (ADR 0016a):
    /// headcount as the waiter entered it before the first send, and whether
    /// she changed it afterwards. Restored on the next visit so the inline
    /// prompt is prefilled instead of asking twice; a correction after the
    /// first send still goes through the dialog. If the server already knows
    /// a shared party for this order (fired from another client), the first
    /// send loads it and correcting goes through the dialog as well.</summary>
    int GuestCount = 1,
    bool GuestsTouched = false,
    Guid? GuestPartyId = null)
{
    /// <summary>How long a saved draft stays restorable; older ones are
    /// discarded rather than offered back (ADR 0011). Twelve hours covers one
    /// service day while an abandoned order is not resurrected tomorrow.</summary>
    public static readonly TimeSpan MaxAge = TimeSpan.FromHours(12);

    /// <summary>True if the draft holds anything a leftover marker could stand
    /// for — offline orders still to fire, or a hand-over that has not
    /// reached the server yet (ADR 0026).</summary>
    public bool HasServerLeftovers =>
        PendingOrderId != null ||
        AbandonedOrders is { Count: > 0 } ||
        OtherOrganizations is { Count: > 0 };

    /// <summary>True if this draft was saved for the given organization
    /// (case-insensitive) — drafts are kept per organization (ADR 0007).</summary>
    public bool BelongsTo(string organizationSlug) =>
        !string.IsNullOrEmpty(OrganizationSlug) &&
        string.Equals(OrganizationSlug, organizationSlug, StringComparison.OrdinalIgnoreCase);

    /// <summary>True when the draft is older than <see cref="MaxAge"/>.</summary>
    public bool IsStale => DateTime.UtcNow - SavedAt > MaxAge;

    /// <summary>True when there is nothing worth restoring — no items on any
    /// check.</summary>
    public bool IsEmpty =>
        Checks.Count == 0 ||
        Checks.All(c => c.Lines.Count == 0);
}

/// <summary>
/// One precheck order on the device (ADR 0026) — the order's server ids, its
/// number for the pill, and the fingerprint of the check as it was fired, so
/// editing it later produces a correcting order that computes only the
/// difference instead of firing the same food twice (ADR 0022).
/// </summary>
public sealed record OrderDraftPrecheck(
    Guid CheckId,
    Guid OrderId,
    string? OrderNumber,
    string Fingerprint,
    DateTime CreatedAtUtc,
    Guid? UserId = null,
    /// <summary>What this device already asked the kitchen to print for the
    /// precheck (ADR 0025) — the interface has no precheck mode, so every
    /// precheck correction would otherwise print the kitchen ticket a second
    /// time; see <see cref="OrderSendRequest.KitchenPrinted"/>.</summary>
    LocallyPrintedDocuments? KitchenPrinted = null);

/// <summary>
/// An order this device left behind at outcome 3 that still held unfired
/// kitchen items (ADR 0026) — kept just long enough that the pill and the go
/// button can finish firing it (<see cref="OrderSendRequest.HandoverOnly"/>,
/// one atomic call). Old fatty drafts in the PWA do not carry this; migration
/// step 6 covers the team upgrade. Device-local, like the rest of this draft
/// — the server never shows such an order to another user's screen.
/// </summary>
/// <param name="HandedOver">What is hidden here has reached the server since
/// (ADR 0028): a connected hand-over or a later queued send took it off the
/// device. The pill is not redrawn then — if the connection breaks right
/// after, the order list may be unavailable too, and retrying an id the
/// server already has is harmless. Old fatty drafts do not carry this field;
/// they count as unconfirmed and sit with the offline orders.</param>
public sealed record OrderDraftAbandoned(
    Guid OrderId,
    DateTime SinceUtc,
    LocallyPrintedDocuments? KitchenPrinted = null,
    bool HandedOver = false);
