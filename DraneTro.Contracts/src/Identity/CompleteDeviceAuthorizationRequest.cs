using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

/// <summary>
/// Solicitud para completar la autorización del dispositivo.
/// </summary>
public record CompleteDeviceAuthorizationRequest(
    [Required] string SecretKey);
