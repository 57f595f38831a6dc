namespace DraneTro.Contracts.Identity;

/// <summary>
/// Projection of a Trusted Device returned by the Cloud.
/// </summary>
public record TrustedDeviceDto(
    Guid Id,
    Guid OrganizationId,
    string DeviceName,
    long GrantedPermissions,
    bool IsActive,
    DateTime? LastSeenAt,
    Guid ApprovedByUserId,
    DateTime ApprovedAt,
    DateTime CreatedAt);
