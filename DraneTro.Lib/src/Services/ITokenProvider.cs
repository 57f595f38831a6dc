/*
 * Contract for storing access and refresh tokens with their expiry, letting callers wait on a
 * token refresh and raising Unauthorized when authentication is lost.
 */
namespace DraneTro.Lib.Services;

public interface ITokenProvider
{
    void SetAccessToken(string token);
    string? GetAccessToken();
    void SetRefreshToken(string token);
    string? GetRefreshToken();
    void SetTokenExpiry(DateTime expiry);
    DateTime? GetTokenExpiry();
    void ClearTokens();
    bool IsRefreshInProgress { get; }
    Task AwaitTokenRefreshAsync(string expiredToken, CancellationToken ct = default);
    event Action Unauthorized;
    void TriggerUnauthorized();
}
