/*
 * Returned shape of a discount card with owner details, active flag, conditions and creation time.
 */
namespace DraneTro.Contracts.Order;

/// <summary>
/// Optional trailing fields default to 0 or null.
/// </summary>
public record DiscountCardDto(
    Guid Id,
    string Name,
    string OwnerFirstName,
    string OwnerLastName,
    string OwnerEmail,
    string OwnerPhone,
    bool IsActive,
    IReadOnlyList<DiscountCardConditionDto> Conditions,
    DateTime CreatedAt,
    int CardNumber = 0,
    string? Description = null,
    Guid? ClientId = null);
