/*
 * Same fields as the create input plus IsActive; Name is marked required.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Order;

public record UpdateDiscountRequest(
    [Required] string Name,
    string? Description,
    DiscountType Type,
    decimal Value,
    bool IsActive);
