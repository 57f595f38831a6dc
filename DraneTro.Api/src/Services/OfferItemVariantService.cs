/*
 * Wraps the variant endpoints, which are all nested under their parent offer item's route. The two
 * private Url helpers fill in the parent id, and the variant id where needed, so each public
 * method makes one IApiClient call. It follows the offer item service's pattern of sending
 * availability in the query and status in a body.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Catalog;

namespace DraneTro.Api.Services;

public class OfferItemVariantService
{
    private readonly IApiClient _api;

    public OfferItemVariantService(IApiClient api)
    {
        _api = api;
    }

    /// <summary>
    /// Fills in only the parent offer item id, for collection routes such as the variant list and
    /// create.
    /// </summary>
    private static string Url(Guid offerItemId, string template)
        => template.Replace("{offerItemId}", offerItemId.ToString());

    /// <summary>
    /// Fills in both the parent and variant ids; the parent id is always needed, because variants
    /// are never addressed on their own.
    /// </summary>
    private static string Url(Guid offerItemId, Guid id, string template)
        => template.Replace("{offerItemId}", offerItemId.ToString()).Replace("{id}", id.ToString());

    public Task<ApiResult<List<OfferItemVariantDto>>> GetByOfferItemAsync(Guid offerItemId)
        => _api.GetAsync<List<OfferItemVariantDto>>(Url(offerItemId, "/api/offer-items/{offerItemId}/variants"));

    public Task<ApiResult<OfferItemVariantDto>> GetByIdAsync(Guid offerItemId, Guid id)
        => _api.GetAsync<OfferItemVariantDto>(Url(offerItemId, id, "/api/offer-items/{offerItemId}/variants/{id}"));

    public Task<ApiResult<OfferItemVariantDto>> CreateAsync(Guid offerItemId, CreateOfferItemVariantRequest request)
        => _api.PostAsync<OfferItemVariantDto>(Url(offerItemId, "/api/offer-items/{offerItemId}/variants"), request);

    public Task<ApiResult<OfferItemVariantDto>> UpdateAsync(Guid offerItemId, Guid id, UpdateOfferItemVariantRequest request)
        => _api.PutAsync<OfferItemVariantDto>(Url(offerItemId, id, "/api/offer-items/{offerItemId}/variants/{id}"), request);

    public Task<ApiResult<bool>> SetAvailabilityAsync(Guid offerItemId, Guid id, bool isAvailable)
    {
        // The bool is formatted by bool.ToString, giving ?isAvailable=True or ?isAvailable=False,
        // and the POST body is null.
        var route = Url(offerItemId, id, "/api/offer-items/{offerItemId}/variants/{id}/availability") + $"?isAvailable={isAvailable}";
        return _api.PostAsync(route, null);
    }

    /// <summary>
    /// The status travels in SetOfferItemVariantStatusRequest rather than in the query.
    /// </summary>
    public Task<ApiResult<bool>> SetStatusAsync(Guid offerItemId, Guid id, OfferItemStatus status)
        => _api.PostAsync(Url(offerItemId, id, "/api/offer-items/{offerItemId}/variants/{id}/status"), new SetOfferItemVariantStatusRequest(status));

    public Task<ApiResult<bool>> DeleteAsync(Guid offerItemId, Guid id)
        => _api.DeleteAsync(Url(offerItemId, id, "/api/offer-items/{offerItemId}/variants/{id}"));
}
