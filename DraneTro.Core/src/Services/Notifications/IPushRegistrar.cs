namespace DraneTro.Core.Services.Notifications;

/// <summary>
/// The platform's push token for this device.
/// </summary>
public interface IPushRegistrar
{
    bool IsAvailable { get; }
    Task<string?> GetTokenAsync();
    Task DeleteTokenAsync();
    event Action<string>? TokenRefreshed;
}
