/*
 * Every member returns an already-completed result, so awaiting callers continue at once.
 */
namespace DraneTro.Core.Services.Notifications;

/// Default <see cref="IPushRegistrar"/> — push unavailable, no token.
public sealed class NullPushRegistrar : IPushRegistrar
{
    public bool IsAvailable => false;
    public Task<string?> GetTokenAsync() => Task.FromResult<string?>(null);
    /// <summary>
    /// With no token ever stored, deletion just completes.
    /// </summary>
    public Task DeleteTokenAsync() => Task.CompletedTask;
    public event Action<string>? TokenRefreshed;
}
