/*
 * Carries the data a caller sends to create an order, as an immutable positional record whose only
 * validation rule is that the item list is present.
 */
using System.ComponentModel.DataAnnotations;
using DraneTro.Contracts.OnlineOrdering;

namespace DraneTro.Contracts.Order;

/// <summary>
/// Only Items has a validation attribute, and [Required] rejects a null list but accepts an empty
/// one. Every parameter after Items has a default, so callers may omit them; IsTaxInclusive is true
/// unless passed as false.
/// </summary>
public record CreateOrderRequest(
    OrderType Type,
    Guid? TableId,
    string? TableName,
    int? PagerNumber,
    Guid? CustomerId,
    string? CheckName,
    string? SpecialInstructions,
    [Required] List<CreateOrderItemRequest> Items,
    DateTime? ReadyByTime = null,
    int? NotifyBeforeMinutes = null,
    DateTime? TableSeatedAt = null,
    Guid? DiscountCardId = null,
    IReadOnlyList<string>? VoucherCodes = null,
    string? CustomerNip = null,
    bool IsTaxInclusive = true,
    Guid? ClientRequestId = null,
    Guid? DeliveryAddressId = null,
    string? DeliveryAddress = null,
    int? GuestCount = null,
    Guid? GuestPartyId = null,
    TillOnlineOrderDto? Online = null
);
