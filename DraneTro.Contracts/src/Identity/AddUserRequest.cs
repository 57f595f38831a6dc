/*
 * Payload for adding a user; only OrganizationSlug is marked [Required], so every other field may
 * arrive null.
 */
using System.ComponentModel.DataAnnotations;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Identity;

public record AddUserRequest(
    [Required] string? OrganizationSlug,
    string? UserName,
    string? Email,
    string? Password,
    string? FirstName,
    string? LastName,
    Guid? RoleId,
    Permission? Permissions = null);
