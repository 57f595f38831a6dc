namespace DraneTro.Contracts.Identity;

/// <summary>
/// Respuesta a la aprobación de un dispositivo.
/// </summary>
public record ApproveDeviceResponse(
    Guid TokenId,
    string DeviceId,
    string DeviceName,
    string? DeviceModel,
    DateTime ApprovedAt);
