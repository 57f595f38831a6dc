namespace DraneTro.Contracts.Order;

/// <summary>
/// Source channel for orders entering the platform.
/// </summary>
public enum OrderSource
{
    /// <summary>Order entered manually at POS terminal.</summary>
    Pos = 1,

    /// <summary>Order placed via QR code scan at table.</summary>
    QrMenu = 2,

    /// <summary>Order received from a marketplace.</summary>
    Marketplace = 3,

    /// <summary>Order created from the restaurant's own website (embedded menu, Wix, Squarespace, custom).</summary>
    Online = 4,

    /// <summary>Order taken over the phone by staff.</summary>
    Phone = 5,
}

/// <summary>
/// Status of a single order line.
/// </summary>
public enum OrderItemStatus
{
    /// <summary>
    /// Values start at one, so an unset zero matches no line status.
    /// </summary>
    Pending = 1,
    InProgress = 2,
    Ready = 3,
    Postponed = 4,
    Cancelled = 5,
    Delivering = 6,
    Rejected = 7,
    Completed = 8,
}

/// <summary>
/// Status of an order.
/// </summary>
public enum OrderStatus
{
    /// <summary>
    /// Numeric values are what is stored and sent, so existing members keep their numbers.
    /// </summary>
    Created = 1,
    Submitted = 2,
    InProgress = 3,
    Ready = 4,
    Completed = 5,
    Cancelled = 6,
}

/// <summary>
/// Kind of order.
/// </summary>
public enum OrderType
{
    /// <summary>
    /// Refund is listed as an order kind here, alongside the channels.
    /// </summary>
    DineIn = 1,
    TakeOut = 2,
    Delivery = 3,
    Refund = 4,
    Online = 5,
    Corporate = 6,
    Pickup = 7,
}

/// <summary>
/// How an order is paid.
/// </summary>
public enum PaymentMethod
{
    /// <summary>
    /// Deferred, Marketplace and the on-delivery methods record money that is not taken at the
    /// till.
    /// </summary>
    Cash = 1,
    CreditCard = 2,
    DebitCard = 3,
    MobilePayment = 4,
    Deferred = 5,
    Voucher = 6,
    CashOnDelivery = 7,
    CardOnDelivery = 8,
    Marketplace = 9,
    OnlinePayment = 10,
}

/// <summary>
/// Payment status of an order.
/// </summary>
public enum PaymentStatus
{
    /// <summary>
    /// Paying sits after Refunded in number, so the numeric order is not the lifecycle order.
    /// </summary>
    Pending = 1,
    Paid = 2,
    Refunded = 3,
    Paying = 4,
    PartiallyRefunded = 5,
    /// <summary>A receipt whose payment attempt failed.</summary>
    Failed = 6,
    /// <summary>A receipt that was voided.</summary>
    Cancelled = 7,
}

/// <summary>
/// Why goods are taken back.
/// </summary>
public enum ReturnKind
{
    /// <summary>
    /// Same members and numbers as ReturnProtocolKind, so a cast between the two keeps its meaning.
    /// </summary>
    Return = 1,
    Complaint = 2,
    ObviousError = 3,
}

/// <summary>
/// How a voucher discounts an order.
/// </summary>
public enum VoucherType
{
    /// <summary>
    /// The Item values discount single lines; Percentage and Fixed discount the whole order.
    /// </summary>
    Percentage = 1,
    Fixed = 2,
    ItemPercentage = 3,
    ItemFixed = 4,
    ItemFree = 5,
}
