namespace DraneTro.Contracts.Identity;

/// <summary>
/// 설정 정보 DTO
/// </summary>
public record SettingDto(
    Guid Id,
    string Key,
    string Value,
    SettingScope Scope,
    Guid? RoleId,
    Guid? UserId,
    DateTime CreatedAt,
    DateTime? UpdatedAt
);

/// <summary>
/// 해결된 설정 정보 DTO
/// </summary>
public record ResolvedSettingDto(
    string Key,
    string Value,
    SettingScope Source
);
