using Microsoft.Maui.Storage;

namespace DraneTro.Core.Services.Auth;

/// <summary>
/// Production backing for <see cref="OfflineStaffListStore"/>. The list is staff PII
/// (no PIN material) and might in principle outgrow SecureStorage's per-key limit, so a
/// read/write failure is treated exactly like an absent file.
/// </summary>
public sealed class SecureOfflineStaffListStorage : IOfflineStaffListStorage
{
    /// <summary>
    /// The versioned key lets a future format change ignore old lists rather than misread them.
    /// </summary>
    const string Key = "po_offline_staff_list_v1";

    public async Task<string?> ReadAsync()
    {
        try { return await SecureStorage.Default.GetAsync(Key); }
        catch { return null; }
    }

    public async Task WriteAsync(string? json)
    {
        try
        {
            // Writing null deletes the entry, so "no list" and "cleared list" read back the same
            // way.
            if (json is null) SecureStorage.Default.Remove(Key);
            else await SecureStorage.Default.SetAsync(Key, json);
        }
        catch { /* storage unavailable — the next sync/read will find nothing */ }
    }
}
