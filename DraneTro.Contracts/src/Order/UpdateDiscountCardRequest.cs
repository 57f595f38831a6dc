/*
 * Input for updating a discount card, with owner contact data and its conditions; Description and
 * ClientId default to null when omitted.
 */
namespace DraneTro.Contracts.Order;

public record UpdateDiscountCardRequest(
    string Name,
    string OwnerFirstName,
    string OwnerLastName,
    string OwnerEmail,
    string OwnerPhone,
    bool IsActive,
    IReadOnlyList<CreateDiscountCardConditionRequest> Conditions,
    string? Description = null,
    Guid? ClientId = null);
