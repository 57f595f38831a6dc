/*
 * Pairs an organization id with the time it was last active.
 */
namespace DraneTro.Contracts.Identity;

public record OrganizationActivityDto(
    Guid OrganizationId,
    DateTime LastActiveAt
);
