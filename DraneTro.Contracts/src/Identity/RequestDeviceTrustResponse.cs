/*
 * Carries a secret key and its expiry, as both a timestamp and a count of seconds.
 */
namespace DraneTro.Contracts.Identity;

public record RequestDeviceTrustResponse(
    string SecretKey,
    DateTime ExpiresAt,
    int ExpiresInSeconds);
