/*
 * Serves the catalog of categories with items and measurement units for the current organization.
 * It caches the catalog in memory and in local storage, and checks a server version number to
 * decide when to fetch again. A caller that passes a refresh callback gets the cached copy at
 * once, while a background check fetches newer data and invokes the callback only if the content
 * changed. Without a callback, the cache is returned when its version matches the server's;
 * otherwise data is fetched and stored. Any exception in that path falls back to a plain fetch.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Core.Services.Catalog;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.Services.Sync;
using DraneTro.Contracts.Catalog;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Services;

namespace DraneTro.Mobile.Services.Catalog;

/// <summary>
/// The unit persisted as JSON. Version is the server catalog version, or 0 when it could not be
/// read.
/// </summary>
public sealed record CatalogCacheBundle(
    long Version,
    List<CategoryWithItemsDto> Categories,
    List<MeasurementUnitDto> Units);

public sealed class CatalogCacheService : ICatalogProvider
{
    private CatalogVersionService       _versionService;
    private CategoryService             _categoryService;
    private MeasurementUnitService      _unitService;
    private IProfileService             _profile;
    private IStorageService             _storage;

    public CatalogCacheService(
        CatalogVersionService  versionSvc,
        CategoryService        categorySvc,
        MeasurementUnitService unitSvc,
        IProfileService        profile,
        IStorageService        storage)
    {
        _versionService = versionSvc;
        _categoryService = categorySvc;
        _unitService = unitSvc;
        _profile = profile;
        _storage = storage;
    }

    private const int SchemaVersion = 2;

    /// <summary>
    /// Includes the schema version and the organization slug, so changing SchemaVersion or
    /// switching organization reads a different entry.
    /// </summary>
    private string StorageKey => $"po_catalog_v{SchemaVersion}_{_profile.OrganizationSlug}";

    private record Memo(string Slug, CatalogCacheBundle Bundle);
    /// <summary>
    /// Static, so all instances share one in-memory copy, which is used only while its slug equals
    /// the current organization's.
    /// </summary>
    private static volatile Memo? _memo;

    private CatalogCacheBundle? Memoized
    {
        get
        {
            var memo = _memo;
            return memo is not null && memo.Slug == _profile.OrganizationSlug
                ? memo.Bundle
                : null;
        }
    }

    public async Task<CatalogResult> GetAsync(
        Func<CatalogResult, Task>? onRefreshed = null)
    {
        try
        {
            return await GetInternalAsync(onRefreshed);
        }
        catch
        {
            return await FetchFreshAsync();
        }
    }

private async Task<CatalogResult> GetInternalAsync(
        Func<CatalogResult, Task>? onRefreshed)
    {
        // Memory first, then storage, read off the calling thread.
        var cached = Memoized ?? await Task.Run(LoadLocal);

        if (cached is not null && onRefreshed is not null)
        {
            var snapshot = cached;
            // The snapshot is captured so the background check compares against the bundle
            // returned here.
            Task.Run(() => RevalidateAsync(snapshot, onRefreshed)).Forget();
            return ToResult(cached);
        }

        var versionResult = await _versionService.GetAsync();

        if (!versionResult.IsSuccess || versionResult.Data is null)
        {
            // If the version cannot be read, any cached copy is served as is.
            return cached is not null ? ToResult(cached) : await FetchFreshAsync();
        }

        var remoteVersion = versionResult.Data.Version;

        // Example: cached version 5 and server version 5 serve the cache, while server version 7
        // triggers a fetch stored as version 7.
        if (cached is not null && cached.Version == remoteVersion)
        {
            return ToResult(cached);
        }

        return await FetchAndStoreAsync(remoteVersion);
    }

    private async Task RevalidateAsync(
        CatalogCacheBundle cached,
        Func<CatalogResult, Task> onRefreshed)
    {
        var versionResult = await _versionService.GetAsync();

        if (!versionResult.IsSuccess
            || versionResult.Data is null
            || versionResult.Data.Version == cached.Version)
        {
            return;
        }

        var fresh = await FetchAndStoreAsync(versionResult.Data.Version);

        // Comparing content as well as version avoids a callback when the version moved but the
        // data did not.
        if (fresh.Categories is not null
            && (!ContentFingerprint.Same(cached.Categories, fresh.Categories)
                || !ContentFingerprint.Same(cached.Units, fresh.Units)))
        {
            await onRefreshed(fresh);
        }
    }

    private static CatalogResult ToResult(CatalogCacheBundle bundle)
        => new(bundle.Categories, null, bundle.Units);

    private async Task<CatalogResult> FetchFreshAsync()
    {
        // A failed or throwing version check still lets the fetch go ahead, and the bundle is then
        // stored with version 0.
        long? version = null;
        try
        {
            var versionResult = await _versionService.GetAsync();
            if (versionResult.IsSuccess)
            {
                version = versionResult.Data?.Version;
            }
        }
        catch
        {
        }

        return await FetchAndStoreAsync(version);
    }

    private async Task<CatalogResult> FetchAndStoreAsync(long? version)
    {
        // Slug and key are taken before the awaits, so data fetched for one organization is not
        // stored under another's key if the organization changes mid-fetch.
        var slug = _profile.OrganizationSlug;
        var key = StorageKey;

        // Both requests run at the same time.
        var categoriesTask = _categoryService.GetAllWithItemsAsync();
        var unitsTask = _unitService.GetAllAsync();
        await Task.WhenAll(categoriesTask, unitsTask);

        var categoriesResult = categoriesTask.Result;

        if (!categoriesResult.IsSuccess || categoriesResult.Data is null)
        {
            return new CatalogResult(null, categoriesResult.ErrorMessage);
        }

        var unitsResult = unitsTask.Result;
        // Without units, the categories are returned with no units and nothing is cached.
        if (unitsResult is not { IsSuccess: true, Data: { } units })
        {
            return new CatalogResult(categoriesResult.Data, null);
        }

        var bundle = new CatalogCacheBundle(version ?? 0, categoriesResult.Data, units);
        Store(bundle, slug, key);
        return ToResult(bundle);
    }

    private CatalogCacheBundle? LoadLocal()
    {
        try
        {
            var raw = _storage.GetString(StorageKey);
            if (string.IsNullOrEmpty(raw))
            {
                return null;
            }

            var bundle = JsonSerializer.Deserialize<CatalogCacheBundle>(raw, JsonOpts);
            if (bundle?.Categories is null || bundle.Units is null)
            {
                // An entry missing categories or units is removed, so it is not read again on each
                // load.
                _storage.Remove(StorageKey);
                return null;
            }

            var slug = _profile.OrganizationSlug;
            var memo = _memo;
            // Only one loader's bundle wins the compare-exchange. Each caller then returns the
            // winning bundle when it matches the current slug, so concurrent loads share one
            // instance.
            if (memo is null || memo.Slug != slug)
            {
                Interlocked.CompareExchange(ref _memo, new Memo(slug, bundle), memo);
            }

            var resolved = _memo;
            return resolved is not null && resolved.Slug == slug
                ? resolved.Bundle
                : bundle;
        }
        catch
        {
            // Any storage or JSON error is treated as an empty cache.
            return null;
        }
    }

    private static readonly JsonSerializerOptions JsonOpts = new(JsonSerializerDefaults.Web)
    {
        Converters = { new JsonStringEnumConverter() },
    };

    private void Store(CatalogCacheBundle bundle, string slug, string key)
    {
        // The memo is updated only if the organization is still the one the data was fetched for,
        // while the storage write uses the captured key either way.
        if (_profile.OrganizationSlug == slug)
        {
            _memo = new Memo(slug, bundle);
        }

        try
        {
            _storage.SetString(key, JsonSerializer.Serialize(bundle, JsonOpts));
        }
        catch
        {
        }
    }

    /// <summary>
    /// Clears the shared memory copy and the stored entry for the current organization.
    /// </summary>
    public void Invalidate()
    {
        _memo = null;
        try
        {
            _storage.Remove(StorageKey);
        }
        catch
        {
        }
    }
}
