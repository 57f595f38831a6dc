namespace DraneTro.Contracts.Common;

/// <summary>
/// Tenant setting keys shared between the backend (which applies them) and the
/// clients.
/// </summary>
public static class SettingKeys
{
    /// <summary>
    /// How long a reservation is held once its time has come before it is treated
    /// as a no-show — in minutes, integer.
    /// </summary>
    public const string ReservationNoShowGrace = "reservation.noshow.grace";

    /// <summary>
    /// Which destination receipts go to by default when an order names none.
    /// </summary>
    public const string OrderReceiptPrinter = "order.receipt.printer";

    /// <summary>
    /// The tax authority environment a tenant reports to.
    /// </summary>
    public const string InvoicingEnvironment = "invoicing.environment";

    /// <summary>
    /// Prefix of every invoicing key, credentials included.
    /// </summary>
    public const string InvoicingPrefix = "invoicing.";

    /// <summary>
    /// The alcohol declaration rendered onto receipts — an internal value, not a
    /// tenant setting.
    /// </summary>
    public const string AlcoholDeclaration = "alcohol.declaration";

    /// <summary>
    /// Online ordering keys share OnlineOrderingPrefix, so a key added to this group should start
    /// with "online.".
    /// </summary>
    public const string OnlineOrdering = "online.ordering";

    public const string OnlineOrderingPaused = "online.paused";

    public const string OnlineOrderingBusy = "online.busy";

    public const string OnlineOrderingSound = "online.sound";

    public const string OnlineOrderingShowAdultItems = "online.show.adult";

    /// <summary>
    /// This key starts with "qrmenu.", so a lookup by OnlineOrderingPrefix does not include it.
    /// </summary>
    public const string QrMenuShowAdultItems = "qrmenu.show.adult";

    /// <summary>
    /// Prefix of every key in the online ordering group.
    /// </summary>
    public const string OnlineOrderingPrefix = "online.";

    /// <summary>
    /// The views the tenant has built on the online queue.
    /// </summary>
    public const string OnlineQueueViews = "ui.onlineQueue.views";

    /// <summary>
    /// How the courier ETA measures travel.
    /// </summary>
    public const string CourierTravelMode = "ui.courier.travelMode";

    /// <summary>
    /// The internal keys a backend service is allowed to read.
    /// </summary>
    public static readonly IReadOnlySet<string> InternallyReadable = new HashSet<string>
    {
        OrderReceiptPrinter,
        AlcoholDeclaration,
    };
}
