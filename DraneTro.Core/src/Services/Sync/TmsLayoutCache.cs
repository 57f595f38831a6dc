using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.TMS;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.Services.Sync;

/// <summary>The TMS floor-plan + unavailability layout — cached as one holder.</summary>
public sealed record TmsLayout(List<FloorPlanDto> FloorPlans, List<TableUnavailabilityDto> Unavailabilities);

/// <summary>
/// The TMS layout cache (<c>po_tms_v1_{slug}</c>). It is refetched from the API when the server's
/// data version changes.
/// </summary>
public sealed class TmsLayoutCache : VersionedCache<TmsLayout>
{
    /// <summary>
    /// With schema version 1 the stored key becomes po_tms_v1_{slug}.
    /// </summary>
    public const string StorageKeyPrefix = "po_tms";

    readonly TmsService _tms;

    public TmsLayoutCache(TmsService tms, IProfileService profile, ILocalCacheStore store)
        : base(profile, store) => _tms = tms;

    protected override string KeyPrefix => StorageKeyPrefix;
    protected override int SchemaVersion => 1;

    // Only callers with floor-plan work permission are served from the cache.
    protected override bool CanRead => Profile.HasPermission(Permission.ViewFloorPlan);

    /// <summary>
    /// One version covers floor plans and unavailabilities together.
    /// </summary>
    protected override Task<ApiResult<DataVersionResponse>> GetServerVersionAsync() => _tms.GetVersionAsync();

    protected override async Task<VersionedFetch<TmsLayout>> FetchAsync()
    {
        // One layout, two fetches: caching only the good half would pin a half-refreshed layout,
        // so a failed unavailability fetch is served but not cached.
        var t1 = _tms.GetAllFloorPlansAsync();
        // Both requests are started before either is awaited, so they run concurrently.
        var t2 = _tms.GetAllUnavailabilitiesAsync();
        await Task.WhenAll(t1, t2);
        // Without floor plans there is no usable layout, so the whole fetch fails.
        if (!t1.Result.IsSuccess) return VersionedFetch<TmsLayout>.Failed;

        // A failed unavailability call leaves an empty list here, which is only served.
        var holder = new TmsLayout(t1.Result.Data ?? [], t2.Result.Data ?? []);
        return new(holder, Cacheable: t2.Result.IsSuccess);
    }

    /// <summary>
    /// Guards against stored JSON that omits either list.
    /// </summary>
    protected override bool IsValid(TmsLayout data) => data.FloorPlans != null && data.Unavailabilities != null;
}
