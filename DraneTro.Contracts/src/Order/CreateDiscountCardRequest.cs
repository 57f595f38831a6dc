/*
 * Request to create a discount card with owner contact details, discount conditions and an
 * optional client link.
 */
namespace DraneTro.Contracts.Order;

public record CreateDiscountCardRequest(
    string Name,
    string OwnerFirstName,
    string OwnerLastName,
    string OwnerEmail,
    string OwnerPhone,
    IReadOnlyList<CreateDiscountCardConditionRequest> Conditions,
    string? Description = null,
    Guid? ClientId = null);
