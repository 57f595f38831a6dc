/*
 * Returns access and refresh tokens, their expiry time, and the authorized device.
 */
namespace DraneTro.Contracts.Identity;

public record CompleteDeviceAuthorizationResponse(
    string AccessToken,
    string RefreshToken,
    DateTime ExpiresAt,
    DeviceDto Device
);
