using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

/// <summary>
/// Solicitud para autorizar un dispositivo (App Móvil o Terminal).
/// </summary>
public record RequestDeviceAuthorizationRequest(
    [Required] string OrganizationSlug,
    [Required] string DeviceId,
    [Required] string DeviceName,
    string? DeviceModel = null,
    string? OsVersion = null,
    string? AppVersion = null);
