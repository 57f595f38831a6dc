/*
 * Gives typed access to the subcategory endpoints: lists and lookups (all, by id, with items, by
 * category), create and update, activation toggles, delete, and image upload and removal. Each id
 * route is built by replacing the placeholder in a template segment and adding it after Base. The
 * IApiClient task is returned unchanged.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Catalog;
using System.Net.Http;

namespace DraneTro.Api.Services;

public class SubcategoryService
{
    private const string Base = "/api/subcategories";

    private readonly IApiClient _api;

    public SubcategoryService(IApiClient api) { _api = api; }

    public Task<ApiResult<List<SubcategoryDto>>> GetAllAsync()
        => _api.GetAsync<List<SubcategoryDto>>(Base);

    public Task<ApiResult<SubcategoryDto>> GetByIdAsync(Guid id)
        => _api.GetAsync<SubcategoryDto>(Base + "/{id}".Replace("{id}", id.ToString()));

    /// <summary>
    /// Same id lookup as above, but the "/with-items" route returns a SubcategoryWithItemsDto
    /// rather than the plain DTO.
    /// </summary>
    public Task<ApiResult<SubcategoryWithItemsDto>> GetByIdWithItemsAsync(Guid id)
        => _api.GetAsync<SubcategoryWithItemsDto>(Base + "/{id}/with-items".Replace("{id}", id.ToString()));

    /// <summary>
    /// The category id fills the template, giving a list of subcategories for that category.
    /// </summary>
    public Task<ApiResult<List<SubcategoryDto>>> GetByCategoryAsync(Guid categoryId)
        => _api.GetAsync<List<SubcategoryDto>>(Base + "/category/{categoryId}".Replace("{categoryId}", categoryId.ToString()));

    public Task<ApiResult<SubcategoryDto>> CreateAsync(CreateSubcategoryRequest request)
        => _api.PostAsync<SubcategoryDto>("/api/subcategories", request);

    public Task<ApiResult<SubcategoryDto>> UpdateAsync(Guid id, UpdateSubcategoryRequest request)
        => _api.PutAsync<SubcategoryDto>(Base + "/{id}".Replace("{id}", id.ToString()), request);

    /// <summary>
    /// Activation state changes through separate POST routes with a null body, each returning only
    /// a bool result.
    /// </summary>
    public Task<ApiResult<bool>> ActivateAsync(Guid id) => _api.PostAsync(Base + "/{id}/activate".Replace("{id}", id.ToString()), null);
    public Task<ApiResult<bool>> DeactivateAsync(Guid id) => _api.PostAsync(Base + "/{id}/deactivate".Replace("{id}", id.ToString()), null);

    public Task<ApiResult<bool>> DeleteAsync(Guid id) => _api.DeleteAsync(Base + "/{id}".Replace("{id}", id.ToString()));

    /// <summary>
    /// The caller builds the multipart form, and it is handed unchanged to PostFormAsync; the reply
    /// describes the uploaded image.
    /// </summary>
    public Task<ApiResult<ImageUploadResponse>> UploadImageAsync(Guid id, System.Net.Http.MultipartFormDataContent form)
        => _api.PostFormAsync<ImageUploadResponse>(Base + "/{id}/image".Replace("{id}", id.ToString()), form);

    /// <summary>Clears the subcategory's image.</summary>
    public Task<ApiResult<bool>> DeleteImageAsync(Guid id)
        => _api.DeleteAsync(Base + "/{id}/image".Replace("{id}", id.ToString()));
}
