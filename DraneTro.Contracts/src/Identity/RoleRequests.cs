using DraneTro.Contracts.Common;
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

/// <summary>
/// 역할 생성 요청
/// </summary>
public record CreateRoleRequest(
    [Required] string Name,
    [Required] int Level,
    Permission DefaultPermissions = Permission.None
);

/// <summary>
/// 역할 수정 요청
/// </summary>
public record UpdateRoleRequest(
    [Required] string Name,
    [Required] int Level,
    Permission DefaultPermissions = Permission.None
);
