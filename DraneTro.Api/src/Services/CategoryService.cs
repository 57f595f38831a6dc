/*
 * Wraps the category endpoints as typed calls on the injected IApiClient, each method building one
 * route and returning the client's task without awaiting it. Reads come in a plain shape or a
 * with-items shape, writes send the request records as bodies, and image changes go to a separate
 * image subroute under the category id.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Catalog;

namespace DraneTro.Api.Services;

public class CategoryService(IApiClient api)
{
    public Task<ApiResult<List<CategoryDto>>> GetAllAsync() =>
        api.GetAsync<List<CategoryDto>>("/api/categories");

    public Task<ApiResult<List<CategoryWithItemsDto>>> GetAllWithItemsAsync() =>
        api.GetAsync<List<CategoryWithItemsDto>>("/api/categories/with-items");

    public Task<ApiResult<CategoryDto>> GetByIdAsync(Guid id) =>
        api.GetAsync<CategoryDto>($"/api/categories/{id}");

    public Task<ApiResult<CategoryWithItemsDto>> GetByIdWithItemsAsync(Guid id) =>
        api.GetAsync<CategoryWithItemsDto>($"/api/categories/{id}/with-items");

    public Task<ApiResult<CategoryDto>> CreateAsync(CreateCategoryRequest request) =>
        api.PostAsync<CategoryDto>("/api/categories", request);

    public Task<ApiResult<CategoryDto>> UpdateAsync(Guid id, UpdateCategoryRequest request) =>
        api.PutAsync<CategoryDto>($"/api/categories/{id}", request);

    /// <summary>
    /// Activation and deactivation carry no body and use the untyped PostAsync overload, which
    /// yields ApiResult&lt;bool&gt;, as DeleteAsync does below.
    /// </summary>
    public Task<ApiResult<bool>> ActivateAsync(Guid id) =>
        api.PostAsync($"/api/categories/{id}/activate");

    public Task<ApiResult<bool>> DeactivateAsync(Guid id) =>
        api.PostAsync($"/api/categories/{id}/deactivate");

    public Task<ApiResult<bool>> DeleteAsync(Guid id) =>
        api.DeleteAsync($"/api/categories/{id}");

    /// <summary>
    /// The caller builds and owns the multipart form; it goes to PostFormAsync as given, with the
    /// category id in the route.
    /// </summary>
    public Task<ApiResult<ImageUploadResponse>> UploadImageAsync(Guid id, System.Net.Http.MultipartFormDataContent form) =>
        api.PostFormAsync<ImageUploadResponse>($"/api/categories/{id}/image", form);

    public Task<ApiResult<bool>> DeleteImageAsync(Guid id) =>
        api.DeleteAsync($"/api/categories/{id}/image");
}
