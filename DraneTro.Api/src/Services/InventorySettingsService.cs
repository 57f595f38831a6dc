/*
 * Reads and replaces the single inventory settings record at one fixed route through IApiClient.
 * No id is involved: the update sends the whole request with PUT and gets an InventorySettingsDto
 * back.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Inventory;

namespace DraneTro.Api.Services;

/// <summary>
/// Inventory configuration — typed wrappers over the backend's
/// <c>/api/inventory/settings</c> endpoints.
/// </summary>
public class InventorySettingsService
{
    private readonly IApiClient _api;

    public InventorySettingsService(IApiClient api)
    {
        _api = api;
    }

    public Task<ApiResult<InventorySettingsDto>> GetAsync()
        => _api.GetAsync<InventorySettingsDto>("/api/inventory/settings");

    public Task<ApiResult<InventorySettingsDto>> UpdateAsync(UpdateInventorySettingsRequest request)
        => _api.PutAsync<InventorySettingsDto>("/api/inventory/settings", request);
}
