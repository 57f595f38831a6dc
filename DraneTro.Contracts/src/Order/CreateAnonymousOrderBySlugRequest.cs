/*
 * Carries an anonymous order's fields like CreateAnonymousOrderRequest, but without an
 * OrganizationId.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Order;

public record CreateAnonymousOrderBySlugRequest(
    OrderType Type,
    Guid? TableId,
    string? TableName,
    string? SpecialInstructions,
    [Required] List<CreateOrderItemRequest> Items
);
