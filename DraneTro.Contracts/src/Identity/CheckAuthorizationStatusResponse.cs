namespace DraneTro.Contracts.Identity;

/// <summary>
/// Respuesta del status de autorización de un token.
/// </summary>
public record CheckAuthorizationStatusResponse(
    bool IsApproved,
    bool IsExpired,
    bool IsUsed,
    DateTime ExpiresAt);
