/*
 * A discount as returned to callers, with id, active flag and creation time.
 */
namespace DraneTro.Contracts.Order;

public record DiscountDto(
    Guid Id,
    string Name,
    string? Description,
    DiscountType Type,
    decimal Value,
    bool IsActive,
    DateTime CreatedAt
);
