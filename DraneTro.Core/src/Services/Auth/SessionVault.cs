using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Maui.Storage;
using DraneTro.Contracts.Identity;

namespace DraneTro.Core.Services.Auth;

/// <summary>
/// What gives the offline staff list a day: the tenancy org plus a refresh
/// token and user worth of memory, so a restarted device can still take a
/// PIN after the access token lapsed. Disk no one else can read.
/// Deliberately no throttle or wipe state here: this file is a plain disk
/// write the user, or an attacker with the device, can replace whenever they
/// like. A rollback is free over-retry instead of free more-retries. The
/// window and the attempt cap live in OfflineStaffList.
/// </summary>
public sealed record StoredSession(
    string RefreshToken,
    string? AccessToken,
    DateTime? AccessTokenExpiresAt,
    UserDto User,
    string OrganizationSlug,
    DateTime StoredAt);

/// <summary>
/// Usa MAUI SecureStorage para guardar la sesión.
/// <para>
/// Lo que se guarda es secreto, y SecureStorage sí lo protege (el Keystore de
/// Android, DPAPI en Windows, el Keychain en Apple). No está en Lib porque
/// depende de Microsoft.Maui.Storage.
/// </para>
/// </summary>
[Register(AppMode.Singleton, typeof(ISessionVault))]
public sealed class SessionVault : ISessionVault
{
    /// <summary>
    /// Changing this key orphans the sessions already stored under the old key.
    /// </summary>
    private const string Key = "po_session_v1";
    public const int OfflineSessionDays = 7;

    /// <summary>
    /// Web defaults use camelCase and case-insensitive names, and the same options serve both save
    /// and load.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOpts = new(JsonSerializerDefaults.Web);

    public async Task<StoredSession?> LoadAsync()
    {
        try
        {
            var json = await SecureStorage.Default.GetAsync(Key);
            if (string.IsNullOrEmpty(json)) return null;
            var s = JsonSerializer.Deserialize<StoredSession>(json, JsonOpts);
            // A record that cannot be used is cleared, so the next load does not parse it again.
            if (s is null || string.IsNullOrEmpty(s.RefreshToken) || s.User is null)
            {
                await ClearAsync();
                return null;
            }

            // Sessions are kept for 7 days after StoredAt. For example, one stored 8 days ago is
            // removed and treated as absent.
            if (DateTime.UtcNow - s.StoredAt > TimeSpan.FromDays(OfflineSessionDays))
            {
                await ClearAsync();
                return null;
            }
            return s;
        }
        catch
        {
            return null;
        }
    }

    public async Task SaveAsync(StoredSession session)
    {
        // Storage failures are swallowed, so a save can silently fail to persist anything.
        try { await SecureStorage.Default.SetAsync(Key, JsonSerializer.Serialize(session, JsonOpts)); }
        catch { /* almacenamiento no disponible */ }
    }

    public Task ClearAsync()
    {
        try { SecureStorage.Default.Remove(Key); }
        catch { }
        return Task.CompletedTask;
    }
}
