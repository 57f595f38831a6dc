/*
 * Carries an anonymous order with its organization id, type, optional table details and
 * instructions.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Order;

public record CreateAnonymousOrderRequest(
    Guid OrganizationId,
    OrderType Type,
    Guid? TableId,
    string? TableName,
    string? SpecialInstructions,
    [Required] List<CreateOrderItemRequest> Items
);
