using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Identity;

/// <summary>
/// 역할 정보 DTO
/// </summary>
public record RoleDto(
    Guid Id,
    Guid OrganizationId,
    string Name,
    int Level,
    Permission DefaultPermissions,
    bool IsSystem,
    DateTime CreatedAt
);
