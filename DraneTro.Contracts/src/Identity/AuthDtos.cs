using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

/// <summary>
/// Only OrganizationSlug is required; the rest are nullable because a caller sends either Login
/// with Password or StaffId with Pin.
/// </summary>
public record LoginRequest(
    [Required] string OrganizationSlug,
    string? Login,
    string? Password,
    string? StaffId,
    string? Pin);

/// <summary>
/// ExpiresAt comes with the access token; RefreshToken is what PinLoginRequest accepts for renewal.
/// </summary>
public record LoginResponse(
    string AccessToken,
    string RefreshToken,
    DateTime ExpiresAt,
    UserDto User);

/// <summary>
/// Pair a PIN to a token. Pass the refresh token of a device already signed in
/// to renew (fast); omit it to pair from scratch with a password login.
/// </summary>
public record PinLoginRequest(
    [Required] string OrganizationSlug,
    [Required] string StaffId,
    [Required] string Pin,
    string? RefreshToken = null);
