/*
 * Holds a pending device authorization with its secret key, device details and expiry time.
 */
namespace DraneTro.Contracts.Identity;

public record PendingDeviceAuthDto(
    Guid Id,
    string SecretKey,
    string DeviceId,
    string DeviceName,
    string? DeviceModel,
    string? OsVersion,
    string? AppVersion,
    DateTime ExpiresAt,
    DateTime CreatedAt
);
