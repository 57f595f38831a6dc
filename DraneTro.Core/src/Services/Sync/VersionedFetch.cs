namespace DraneTro.Core.Services.Sync;

/// <summary>
/// The result of a cache's data fetch. <c>Data</c> is null when the fetch failed. When
/// <c>Cacheable</c> is false, the data is served but not stored.
/// </summary>
public readonly record struct VersionedFetch<TData>(TData? Data, bool Cacheable) where TData : class
{
    /// <summary>
    /// Null data tells the cache to fall back to its last copy.
    /// </summary>
    public static VersionedFetch<TData> Failed => new(null, false);
}
