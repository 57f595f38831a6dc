/*
 * Wraps the offer item endpoints on the shared IApiClient. These cover listing (all, available,
 * search, by category or subcategory, uncategorized), create, update and delete, and the
 * availability, status and alcohol category setters. They also cover the image upload and delete,
 * plus menu recognition from an image. Routes are built from templates with Guid Replace, and
 * filters are appended as query strings. Multipart forms built by the caller are passed straight
 * to PostFormAsync.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;

namespace DraneTro.Api.Services;

public class OfferItemService
{
    private readonly IApiClient _api;

    public OfferItemService(IApiClient api)
    {
        _api = api;
    }

    /// <summary>
    /// Only true appends includeInactive=true; false sends the bare route, leaving the server's
    /// default filter in place.
    /// </summary>
    public Task<ApiResult<List<OfferItemDto>>> GetAllAsync(bool includeInactive = false)
    {
        var route = includeInactive
            ? "/api/offer-items?includeInactive=true"
            : "/api/offer-items";
        return _api.GetAsync<List<OfferItemDto>>(route);
    }

    public Task<ApiResult<List<OfferItemDto>>> GetAvailableAsync()
        => _api.GetAsync<List<OfferItemDto>>("/api/offer-items/available");

    /// <summary>
    /// EscapeDataString keeps reserved characters from splitting the query, so "fish &amp; chips"
    /// becomes fish%20%26%20chips. A null query makes it throw ArgumentNullException before any
    /// request is sent.
    /// </summary>
    public Task<ApiResult<List<OfferItemDto>>> SearchAsync(string query)
        => _api.GetAsync<List<OfferItemDto>>("/api/offer-items/search" + "?query=" + Uri.EscapeDataString(query));

    public Task<ApiResult<List<OfferItemDto>>> GetByCategoryAsync(Guid categoryId)
        => _api.GetAsync<List<OfferItemDto>>(
            "/api/offer-items/category/{categoryId}".Replace("{categoryId}", categoryId.ToString()));

    public Task<ApiResult<List<OfferItemDto>>> GetBySubcategoryAsync(Guid subcategoryId)
        => _api.GetAsync<List<OfferItemDto>>(
            "/api/offer-items/subcategory/{subcategoryId}".Replace("{subcategoryId}", subcategoryId.ToString()));

    public Task<ApiResult<List<OfferItemDto>>> GetUncategorizedAsync()
        => _api.GetAsync<List<OfferItemDto>>("/api/offer-items/uncategorized");

    public Task<ApiResult<OfferItemDto>> GetByIdAsync(Guid id)
        => _api.GetAsync<OfferItemDto>(
            "/api/offer-items/{id}".Replace("{id}", id.ToString()));

    public Task<ApiResult<OfferItemDto>> CreateAsync(CreateOfferItemRequest request)
        => _api.PostAsync<OfferItemDto>("/api/offer-items", request);

    public Task<ApiResult<OfferItemDto>> UpdateAsync(Guid id, UpdateOfferItemRequest request)
        => _api.PutAsync<OfferItemDto>(
            "/api/offer-items/{id}".Replace("{id}", id.ToString()), request);

    /// <summary>
    /// Availability goes in the query string with a null body. Interpolating a bool uses
    /// bool.ToString, so the route ends ?isAvailable=True or ?isAvailable=False.
    /// </summary>
    public Task<ApiResult<bool>> SetAvailabilityAsync(Guid id, bool isAvailable)
    {
        var route = "/api/offer-items/{id}/availability".Replace("{id}", id.ToString())
                    + $"?isAvailable={isAvailable}";
        return _api.PostAsync(route, null);
    }

    public Task<ApiResult<bool>> ReorderAsync(IReadOnlyList<ReorderOfferItemRequest> request)
        => _api.PutAsync("/api/offer-items/reorder", request);

    /// <summary>
    /// Unlike availability, the status is sent in a request body.
    /// </summary>
    public Task<ApiResult<bool>> SetStatusAsync(Guid id, OfferItemStatus status)
        => _api.PostAsync(
            "/api/offer-items/{id}/status".Replace("{id}", id.ToString()),
            new SetOfferItemStatusRequest(status));

    public Task<ApiResult<OfferItemDto>> SetAlcoholCategoryAsync(Guid id, AlcoholCategory? category)
        => _api.PutAsync<OfferItemDto>(
            "/api/offer-items/{id}/alcohol-category".Replace("{id}", id.ToString()),
            new SetAlcoholCategoryRequest(category));

    public Task<ApiResult<bool>> DeleteAsync(Guid id)
        => _api.DeleteAsync(
            "/api/offer-items/{id}".Replace("{id}", id.ToString()));

    /// <summary>
    /// The caller builds and owns the multipart form; this method only chooses the route and the
    /// response type.
    /// </summary>
    public Task<ApiResult<ImageUploadResponse>> UploadImageAsync(Guid id, MultipartFormDataContent form)
        => _api.PostFormAsync<ImageUploadResponse>(
            "/api/offer-items/{id}/image".Replace("{id}", id.ToString()), form);

    public Task<ApiResult<bool>> DeleteImageAsync(Guid id)
        => _api.DeleteAsync("/api/offer-items/{id}/image".Replace("{id}", id.ToString()));

    /// <summary>
    /// This is the only method here that forwards a CancellationToken, so callers can cancel a long
    /// recognition upload.
    /// </summary>
    public Task<ApiResult<RecognizeMenuResponse>> RecognizeFromImageAsync(
        MultipartFormDataContent form, CancellationToken cancellationToken = default)
        => _api.PostFormAsync<RecognizeMenuResponse>("/api/offer-items/recognize", form, cancellationToken);
}
