/*
 * Holds an organization id with its owner's contact and name fields, all nullable.
 */
namespace DraneTro.Contracts.Identity;

public record OrganizationOwnerDto(
    Guid OrganizationId,
    string? Email,
    string? UserName,
    string? FirstName,
    string? LastName
);
