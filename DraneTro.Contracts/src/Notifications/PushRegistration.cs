/*
 * Records carry a push-token registration and the counts returned by a push test.
 */
using System.ComponentModel.DataAnnotations;
using DraneTro.Contracts.Identity;

namespace DraneTro.Contracts.Notifications;

public record RegisterPushTokenRequest(
    [Required] string Token,
    DevicePlatform Platform,
    string? DeviceId = null,
    string? AppVersion = null,
    string? Locale = null);

public record PushTestResult(
    bool TransportConfigured,
    int ActiveTokens,
    int Delivered,
    int Failed,
    string? Message = null);
