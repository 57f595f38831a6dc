using System.Text.Json;
using System.Text.Json.Serialization;
using DraneTro.Api.Core;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.Services.Sync;

/// <summary>
/// A version-keyed local cache. <c>GetAsync</c> asks the entity's version probe, and the data
/// endpoint runs only when the stored version is absent or differs. When the probe fails, it
/// serves the last copy (memory, then disk) and refetches only if there is none. A new
/// <see cref="SchemaVersion"/> changes the storage key, so old entries are simply not found
/// and the data is refetched.
/// </summary>
public abstract class VersionedCache<TData> where TData : class
{
    /// <summary>Checks a holder read from disk; an invalid one is dropped and not served.</summary>
    protected abstract bool IsValid(TData data);

    /// <summary>Stored entries are camelCase JSON with enums as strings.</summary>
    static readonly JsonSerializerOptions JsonOpts =
        new(JsonSerializerDefaults.Web) { Converters = { new JsonStringEnumConverter() } };

    /// <summary>
    /// The server version is stored beside the data so a later probe can be compared without
    /// fetching.
    /// </summary>
    private sealed record Entry(long Version, TData Data);

    readonly IProfileService _profile;
    readonly ILocalCacheStore _store;

    // The storage key embeds the org slug, so the in-memory copy is tied to the slug too.
    string? _memoSlug;
    Entry? _memo;

    protected abstract string KeyPrefix { get; }
    protected abstract int SchemaVersion { get; }

    /// <summary>
    /// Whether the current user may read this data. Without it, <see cref="GetAsync"/> serves nothing.
    /// </summary>
    protected abstract bool CanRead { get; }

    protected abstract Task<ApiResult<DataVersionResponse>> GetServerVersionAsync();

    /// <summary>
    /// Fetches the data. With <c>Cacheable=false</c>, the fetched data is served but not written
    /// to the cache.
    /// </summary>
    protected abstract Task<VersionedFetch<TData>> FetchAsync();

    protected IProfileService Profile => _profile;

    protected VersionedCache(IProfileService profile, ILocalCacheStore store)
    {
        _profile = profile;
        _store = store;
    }

    /// <summary>
    /// Raising SchemaVersion from 1 to 2 moves the key, so older entries are ignored rather than
    /// read with a new shape.
    /// </summary>
    string StorageKey => $"{KeyPrefix}_v{SchemaVersion}_{_profile.OrganizationSlug}";

    /// <summary>The cached instance when fresh; otherwise re-fetched and re-cached.</summary>
    public async Task<TData?> GetAsync()
    {
        // The permission check runs first, so a user without access never triggers network or disk
        // reads.
        if (!CanRead) return null;

        try { return await GetInternalAsync(); }
        catch
        {
            // Drop the cached entry and take a live fetch.
            await InvalidateAsync();
            // This fetch is not cached; the next call starts over from an empty cache.
            return (await FetchAsync()).Data;
        }
    }

    async Task<TData?> GetInternalAsync()
    {
        // The memory copy is reused only for the slug it was loaded under, so switching
        // organisation reads that organisation's disk entry instead.
        var entry = _memo is not null && _memoSlug == _profile.OrganizationSlug
            ? _memo
            : await LoadLocalAsync();

        var server = await GetServerVersionAsync();
        // No version available: serve the last copy, never overwrite it.
        if (!server.IsSuccess || server.Data is null)
            return entry?.Data ?? (await FetchAsync()).Data;

        var version = server.Data.Version;
        if (entry is not null && entry.Version == version) return entry.Data;

        var fresh = await FetchAsync();
        // A failed fetch after a version change serves the stale copy rather than nothing.
        if (fresh.Data is null) return entry?.Data;
        // The memory copy updates only with storage, so uncached data is refetched on the next
        // call.
        if (fresh.Cacheable) await StoreAsync(new Entry(version, fresh.Data));
        return fresh.Data;
    }

    async Task<Entry?> LoadLocalAsync()
    {
        try
        {
            var json = await _store.GetAsync(StorageKey);
            // A missing key and an empty value both count as no entry.
            if (string.IsNullOrEmpty(json)) return null;
            Entry? cached = JsonSerializer.Deserialize<Entry>(json, JsonOpts);
            if (cached?.Data is null || !IsValid(cached.Data))
            {
                // Removing the bad entry stops it being parsed again on every call.
                await InvalidateAsync();
                return null;
            }

            _memo = cached;
            _memoSlug = _profile.OrganizationSlug;
            return cached;
        }
        catch { return null; }
    }

    async Task StoreAsync(Entry entry)
    {
        // Memory is updated before the disk write, so a failed write still serves this entry for
        // the session.
        _memo = entry;
        _memoSlug = _profile.OrganizationSlug;
        // Write failures are ignored; the entry is written again after the next version change.
        try { await _store.SetAsync(StorageKey, JsonSerializer.Serialize(entry, JsonOpts)); } catch { }
    }

    public async Task InvalidateAsync()
    {
        _memo = null;
        // Clearing the slug too ensures no memory copy matches until a new load or store.
        _memoSlug = null;
        try { await _store.RemoveAsync(StorageKey); } catch { }
    }
}
