/*
 * Carries one order as an immutable positional record: its number, table or pager, customer and
 * cashier links, status and type, money totals, payment state, timestamps, line items and
 * receipts, plus optional voucher, delivery, marketplace, guest and course details.
 */
using System.Text.Json.Serialization;
using DraneTro.Contracts.Delivery;

namespace DraneTro.Contracts.Order;

/// <summary>
/// Every parameter after Receipts has a default, so callers may omit them: an omitted
/// IsTaxInclusive is true, Source is Pos and CourseCount is 0. Record equality compares the list
/// members by reference, so two instances holding equal items in separate lists are unequal.
/// </summary>
public record OrderDto(
    Guid Id,
    int OrderNumber,
    Guid? TableId,
    string? TableName,
    int? PagerNumber,
    Guid? CustomerId,
    Guid? CashierId,
    OrderStatus Status,
    OrderType Type,
    string? CheckName,
    string? SpecialInstructions,
    decimal SubTotal,
    decimal Tax,
    decimal Discount,
    decimal Total,
    PaymentStatus PaymentStatus,
    PaymentMethod? PaymentMethod,
    DateTime? PaidAt,
    DateTime? CompletedAt,
    DateTime CreatedAt,
    DateTime? UpdatedAt,
    IReadOnlyList<OrderItemDto> Items,
    IReadOnlyList<ReceiptDto> Receipts,
    Guid? OriginalOrderId = null,
    DateTime? ReadyByTime = null,
    int? NotifyBeforeMinutes = null,
    bool IsFiscalPrinted = false,
    string? FiscalNumber = null,
    Guid? DiscountCardId = null,
    IReadOnlyList<OrderAppliedVoucherDto>? AppliedVouchers = null,
    IReadOnlyList<string>? PendingVoucherCodes = null,
    string? CustomerNip = null,
    bool IsTaxInclusive = true,
    Guid? DeliveryAddressId = null,
    string? DeliveryAddress = null,
    OrderSource Source = OrderSource.Pos,
    DeliveryProvider? MarketplaceProvider = null,
    string? ExternalOrderCode = null,
    int? GuestCount = null,
    Guid? GuestPartyId = null,
    DateTime? KitchenStartAt = null,
    bool InOnlineQueue = false,
    AgeCheckState AgeCheck = AgeCheckState.NotRequired,
    string? GuestStatusToken = null,
    int? ActiveCourse = null,
    int CourseCount = 0);
