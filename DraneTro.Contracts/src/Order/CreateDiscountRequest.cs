/*
 * Carries the input for creating a discount; Name is marked required.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Order;

public record CreateDiscountRequest(
    [Required] string Name,
    string? Description,
    DiscountType Type,
    decimal Value);
