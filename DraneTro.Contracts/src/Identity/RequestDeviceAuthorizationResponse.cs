namespace DraneTro.Contracts.Identity;

/// <summary>
/// Respuesta a la solicitud de autorización de dispositivo.
/// </summary>
public record RequestDeviceAuthorizationResponse(
    string SecretKey,
    DateTime ExpiresAt,
    int ExpiresInSeconds);
