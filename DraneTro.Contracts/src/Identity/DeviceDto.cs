/*
 * Describes a user's device in an organization; model, versions and last activity may be null.
 */
namespace DraneTro.Contracts.Identity;

public record DeviceDto(
    Guid Id,
    Guid OrganizationId,
    Guid UserId,
    string DeviceId,
    string DeviceName,
    string? DeviceModel,
    string? OsVersion,
    string? AppVersion,
    bool IsActive,
    DateTime? LastActivityAt,
    DateTime CreatedAt
);
