/*
 * Reads the catalog version from /api/catalog/version as a typed ApiResult through the injected
 * IApiClient.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Catalog;

namespace DraneTro.Api.Services;

public class CatalogVersionService(IApiClient api)
{
    public Task<ApiResult<CatalogVersionResponse>> GetAsync() =>
        api.GetAsync<CatalogVersionResponse>("/api/catalog/version");
}
