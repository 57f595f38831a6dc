using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Delivery;

/// <summary>
/// Simulator is set at 99, apart from the real platforms, so new providers can take 5 upwards.
/// </summary>
public enum DeliveryProvider
{
    [Display(Name = "Wolt")] Wolt = 1,
    [Display(Name = "Glovo")] Glovo = 2,
    [Display(Name = "Uber Eats")] UberEats = 3,
    [Display(Name = "Pyszne.pl")] Pyszne = 4,
    [Display(Name = "Simulator")] Simulator = 99,
}

/// <summary>Whether the platform or the venue settles payment for a delivery order.</summary>
public enum PaymentCollector
{
    /// <summary>The delivery platform collects (and typically forwards) payment itself.</summary>
    [Display(Name = "Platforma")] Platform = 1,
    /// <summary>The venue collects payment directly (e.g. card on delivery).</summary>
    [Display(Name = "Kurier")] Courier = 2,
}

/// <summary>
/// Rejected, Cancelled and Failed come after the normal flow from Received to Delivered; numeric
/// order follows that flow.
/// </summary>
public enum DeliveryOrderStatus
{
    [Display(Name = "Otrzymane")] Received = 1,
    [Display(Name = "Oczekuje na akceptację")] AwaitingAcceptance = 2,
    [Display(Name = "Zaakceptowane")] Accepted = 3,
    [Display(Name = "W przygotowaniu")] Preparing = 4,
    [Display(Name = "Gotowe")] Ready = 5,
    [Display(Name = "Odebrane przez kuriera")] PickedUp = 6,
    [Display(Name = "Dostarczone")] Delivered = 7,
    [Display(Name = "Odrzucone")] Rejected = 8,
    [Display(Name = "Anulowane")] Cancelled = 9,
    [Display(Name = "Błąd")] Failed = 10,
}

public static class DeliveryOrderStatusExtensions
{
    /// <summary>Still on the queue: every status but the three that end an order.</summary>
    public static bool IsOpen(this DeliveryOrderStatus status) =>
        status is not (DeliveryOrderStatus.Delivered or DeliveryOrderStatus.Rejected or DeliveryOrderStatus.Cancelled);
}

/// <summary>Actions allowed on a delivery order.</summary>
public enum DeliveryOrderAction
{
    /// <summary>
    /// Each action matches a route in DeliveryRoutes.Orders. Accept, Reject, MarkPreparing,
    /// MarkReady and Cancel also depend on the provider declaring the matching capability.
    /// </summary>
    Accept = 1,
    Reject = 2,
    MarkPreparing = 3,
    MarkReady = 4,
    Cancel = 5,
    Retry = 6,
    Resolve = 7,
}

public enum DeliveryMappingStatus
{
    [Display(Name = "Niezmapowany")] Unmapped = 1,
    [Display(Name = "Automatycznie zmapowany")] AutoMapped = 2,
    [Display(Name = "Ręczny")] Manual = 3,
    [Display(Name = "Błąd")] Error = 4,
}

public enum DeliveryProcessingStatus
{
    [Display(Name = "Oczekuje")] Pending = 1,
    [Display(Name = "Przetworzony")] Processed = 2,
    [Display(Name = "Błąd")] Failed = 3,
    [Display(Name = "Martwa kolejka")] DeadLettered = 4,
    [Display(Name = "Ignorowany")] Ignored = 5,
}

public enum DeliveryEventDirection
{
    Inbound = 1,
    Outbound = 2,
}

public enum DeliveryOutboxMessageType
{
    /// <summary>
    /// The first five message types line up by number with DeliveryOrderAction 1 to 5, but the two
    /// enums are separate types.
    /// </summary>
    AcceptOrder = 1,
    RejectOrder = 2,
    MarkPreparing = 3,
    MarkReady = 4,
    CancelOrder = 5,
    PushMenu = 6,
    /// <summary>Create the POS order for a delivery order, and again whenever a late item is added.</summary>
    CreatePosOrder = 7,
    /// <summary>Cancel the POS order created for a delivery order.</summary>
    CancelPosOrder = 8,
}

public enum DeliveryRejectReason
{
    /// <summary>
    /// Other is set at 99, so new specific reasons can take 4 upwards.
    /// </summary>
    [Display(Name = "Za dużo zamówień")] TooBusy = 1,
    [Display(Name = "Produkt niedostępny")] ItemUnavailable = 2,
    [Display(Name = "Lokal zamknięty")] Closed = 3,
    [Display(Name = "Inny")] Other = 99,
}

/// <summary>
/// What a provider declares it supports. The host enforces these before calling an adapter, so a
/// provider that cannot accept or reject must not implement those calls.
/// </summary>
[System.Flags]
public enum DeliveryProviderCapabilities
{
    /// <summary>
    /// This enum is backed by int, so flags can go up to 1 &lt;&lt; 30; bits 0 to 10 are in use.
    /// </summary>
    None = 0,
    /// <summary>
    /// Orders arrive by polling. Supplementary to webhooks only, never the sole channel for a
    /// platform without durable delivery retries.
    /// </summary>
    OrderPolling = 1 << 0,
    /// <summary>Orders arrive as POSTed webhooks.</summary>
    Webhooks = 1 << 1,
    AcceptOrder = 1 << 2,
    RejectOrder = 1 << 3,
    CancelOrder = 1 << 4,
    MarkPreparing = 1 << 5,
    MarkReady = 1 << 6,
    MenuSync = 1 << 7,
    DeliveryTracking = 1 << 8,
    /// <summary>Credentials are obtained through a user OAuth authorization.</summary>
    OAuthConnect = 1 << 9,
    /// <summary>The store id is assigned on the POS side; the connection dialog asks for it when this is set.</summary>
    StoreIdAssignedByPos = 1 << 10,
}

/// <summary>Payment state the platform reported with an order, when it does.</summary>
public enum MarketplacePaymentState
{
    /// <summary>
    /// Unknown is 0, so a platform that reports nothing leaves the state at Unknown.
    /// </summary>
    [Display(Name = "Nieokreślony")] Unknown = 0,
    /// <summary>The platform has settled the payment - assume the payment is prepaid and valid.</summary>
    [Display(Name = "Zapłacone zewnętrznie")] PaidExternally = 1,
    /// <summary>The customer pays on delivery - receive the payment at the venue.</summary>
    [Display(Name = "Do zapłaty przy odbiorze")] PayOnDelivery = 2,
}

public enum DeliveredBy
{
    [Display(Name = "Platforma")] Platform = 1,
    [Display(Name = "Lokal")] Venue = 2,
}

public enum CredentialStatus
{
    /// <summary>
    /// The numbers start at 1, so a 0 matches no credential status.
    /// </summary>
    Missing = 1,
    Configured = 2,
    Invalid = 3,
}

/// <summary>Input rendering for a secret/setting a provider's manifest declares, so the UI never hardcodes provider field names.</summary>
public enum ProviderConfigFieldType
{
    /// <summary>
    /// The numbers are explicit; new field types take fresh values.
    /// </summary>
    Text = 1,
    Secret = 2,
    Number = 3,
    Toggle = 4,
    Url = 5,
}
