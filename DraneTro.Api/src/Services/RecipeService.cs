using DraneTro.Api.Core;
using DraneTro.Contracts.Inventory;

namespace DraneTro.Api.Services;

/// <summary>
/// Tenant-scoped recipe/BOM management and the pre-order STOCK CHECK (slice 8).
/// The server resolves the active tenant from the JWT; the storefront is not
/// authenticated, so the availability check is allowed to skip the tenant token.
/// </summary>
public class RecipeService
{
    private readonly IApiClient _api;

    public RecipeService(IApiClient api) => _api = api;

    public Task<ApiResult<List<RecipeDto>>> GetAllAsync()
        => _api.GetAsync<List<RecipeDto>>("/api/inventory/recipes");

    /// <summary>
    /// The enum is interpolated by its member name, so renaming a RecipeTargetType member changes
    /// the route the server must match.
    /// </summary>
    public Task<ApiResult<RecipeDto>> GetByTargetAsync(RecipeTargetType targetType, Guid targetId)
        => _api.GetAsync<RecipeDto>($"/api/inventory/recipes/{targetType}/{targetId}");

    /// <summary>
    /// One POST both creates and replaces, keyed by the target carried in the request.
    /// </summary>
    public Task<ApiResult<RecipeDto>> UpsertAsync(UpsertRecipeRequest request)
        => _api.PostAsync<RecipeDto>("/api/inventory/recipes", request);

    /// <summary>
    /// Deleting uses the same target type and id pair as the read, not a recipe id.
    /// </summary>
    public Task<ApiResult<bool>> DeleteAsync(RecipeTargetType targetType, Guid targetId)
        => _api.DeleteAsync($"/api/inventory/recipes/{targetType}/{targetId}");

    /// <summary>Can this basket be fulfilled? (public/storefront stock check, slice 8.2.)</summary>
    public Task<ApiResult<AvailabilityCheckResultDto>> CheckAvailabilityAsync(AvailabilityCheckRequest request)
        => _api.PostAsync<AvailabilityCheckResultDto>("/api/inventory/recipes/check-availability", request, allowAnonymous: true);
}
