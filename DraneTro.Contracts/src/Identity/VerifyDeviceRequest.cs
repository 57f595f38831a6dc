using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

/// <summary>
/// Request carrying the WebAuthn assertion for a registration ceremony.
/// </summary>
public record VerifyDeviceRequest(
    Guid CeremonyId,
    [Required] string AssertionJson);
