/*
 * Carries an organization's client status together with an optional, nullable note.
 */
namespace DraneTro.Contracts.Identity;

public record OrganizationClientInfoDto(Guid OrganizationId, OrganizationClientStatus Status, string? Note);
