namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// An action staff can take on an online order.
/// </summary>
public enum OnlineOrderAction
{
    Accept = 1,
    Reject = 2,
    Edit = 3,
    MarkReady = 4,
    OutForDelivery = 5,
    Complete = 6,
    CollectPayment = 7,
    RetryRefund = 8,
    NoShow = 9,
    DeliveryFailed = 10,
    AcknowledgeRejection = 11
}

/// <summary>
/// Something about an online order that staff are alerted to.
/// </summary>
public enum OnlineOrderAlertKind
{
    AcceptDeadlineSoon = 1,
    AutoRejected = 2,
    DeliveryReady = 3,
    DeliveryAssigned = 4,
    Overdue = 5,
    NotCollected = 6,
    RefundUnconfirmed = 7,
    PaymentsUnavailable = 8,
}
/// <summary>
/// A field of an online order the customer filled in.
/// </summary>
public enum OnlineOrderField
{
    /// <summary>
    /// Values start at one, so an unset zero names no field.
    /// </summary>
    Name = 1,
    Phone = 2,
    Email = 3,
    Street = 4,
    HouseNumber = 5,
    Apartment = 6,
    PostalCode = 7,
    City = 8,
    AddressInstructions = 9,
    Notes = 10,
    PickupNote = 11,
    LineNotes = 12,
}
/// <summary>
/// Where an online order was placed.
/// </summary>
public enum OnlineOrderOrigin
{
    /// <summary>Our own ordering surface.</summary>
    Direct = 1,

    /// <summary>A page of the restaurant's own website that carries <c>embed-ordering.js</c>.</summary>
    Embedded = 2,

    /// <summary>Built at the door in the server app and already rung up on the register.</summary>
    Till = 3,
}
