using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

/// <summary>
/// Solicitud para aprobar una autorización de dispositivo.
/// </summary>
public record ApproveDeviceRequest(
    [Required] string SecretKey);
