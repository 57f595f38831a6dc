using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

/// <summary>
/// Request sent by the device when it wants to initiate Trusted Device
/// registration against an organization.
/// </summary>
public record BeginDeviceRegistrationRequest(
    [Required] string OrganizationSlug,
    [Required] string DeviceName);
