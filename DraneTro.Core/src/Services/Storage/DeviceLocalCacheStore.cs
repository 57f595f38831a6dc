using System.Text;
using DraneTro.Core.Services.Sync;
using DraneTro.Lib.Services;

namespace DraneTro.Core.Services.Storage;

/// <summary>
/// Persists the sync engine's change journal on the device. The journal is a JSON
/// string; this just parks it in a <see cref="IStorageService"/> key.
/// </summary>
public sealed class DeviceLocalCacheStore : ILocalCacheStore
{
    private IStorageService store;
    /// <param name="storage">The device's string preference store.</param>
    public DeviceLocalCacheStore(IStorageService storage)
    {
        this.store = storage; 
    }

    /// <summary>
    /// Synchronous store wrapped in completed ValueTasks; a missing key yields null.
    /// </summary>
    public ValueTask<string?> GetAsync(string key) => ValueTask.FromResult(store.GetString(key));

    public ValueTask SetAsync(string key, string value)
    {
        // With StorageService, an empty value removes the key, so a later GetAsync returns null
        // rather than "".
        store.SetString(key, value);
        return ValueTask.CompletedTask;
    }

    public ValueTask RemoveAsync(string key)
    {
        store.Remove(key);
        return ValueTask.CompletedTask;
    }
}
