/*
 * Records carrying identity requests and replies: access requests, contact messages, permission
 * listings and staff PIN checks. DataAnnotations validation rejects parameters marked Required
 * when they are missing.
 */
using System.ComponentModel.DataAnnotations;
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Identity;

public record RequestAccessRequest(
    [Required] string OrganizationSlug,
    [Required] string FirstName,
    [Required] string LastName,
    [Required] string Email);

/// <summary>
/// Subject is the only optional field here, so a contact message may leave it out.
/// </summary>
public record ContactRequest(
    [Required] string Name,
    [Required] string Email,
    string? Subject,
    [Required] string Message);

public record UserPermissionsDto(
    Permission Permissions,
    long PermissionValue,
    IReadOnlyList<string> PermissionNames);

public record PermissionInfoDto(
    string Name,
    long Value,
    string Category);

/// <summary>
/// Description is nullable, so a preset may carry only its numeric value.
/// </summary>
public record PermissionPresetDto(
    long Value,
    string? Description);

public record AvailablePermissionsDto(
    Dictionary<string, List<PermissionInfoDto>> Permissions,
    Dictionary<string, PermissionPresetDto> Presets);

public record VerifyStaffPinRequest(
    [Required] Guid OrganizationId,
    [Required] string StaffId,
    [Required] string Pin);
