namespace DraneTro.Core.Services.Catalog;

/// <summary>
/// The organization's catalog; <paramref name="onRefreshed"/> of GetAsync receives a newer catalog
/// found after a cached one was returned.
/// </summary>
public interface ICatalogProvider
{
    Task<CatalogResult> GetAsync(Func<CatalogResult, Task>? onRefreshed = null);
    void Invalidate();
}
