namespace DraneTro.Core.Services.Sync;

/// <summary>
/// A string key-value store on the device that outlives the app; a missing key reads as null.
/// </summary>
public interface ILocalCacheStore
{
    ValueTask<string?> GetAsync(string key);
    ValueTask SetAsync(string key, string value);
    ValueTask RemoveAsync(string key);
}
