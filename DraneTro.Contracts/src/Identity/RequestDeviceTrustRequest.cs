using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

/// <summary>
/// Request sent by the device to start the Trusted Device
/// registration ceremony. Carries the WebAuthn attestation produced by the
/// passkey provider.
/// </summary>
public record RequestDeviceTrustRequest(
    [Required] string OrganizationSlug,
    [Required] string DeviceName,
    Guid CeremonyId,
    [Required] string AttestationJson);
