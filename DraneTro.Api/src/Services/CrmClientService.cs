/*
 * Exposes the CRM client and client-tag endpoints as typed calls on the injected IApiClient. Only
 * the client list and the phone lookup build a query string. The other methods put the id in the
 * route and pass request records through as bodies. GetReservationsAsync returns TMS reservation
 * records for one client.
 */
using System.Net;
using DraneTro.Api.Core;
using DraneTro.Contracts.CRM;
using DraneTro.Contracts.TMS;

namespace DraneTro.Api.Services;

public class CrmClientService(IApiClient api)
{
    public Task<ApiResult<List<ClientListItemDto>>> GetAllAsync(
        string? search = null,
        Guid? tagId = null,
        bool includeInactive = false)
    {
        // Each filter is added only when it is set, so a whitespace-only search, a null tag and a
        // false includeInactive are left out. With no arguments the result is the bare
        // /api/crm/clients with no '?'. Example: search "ann lee" with includeInactive true gives
        // ?search=ann+lee&includeInactive=true.
        var parts = new List<string>();
        if (!string.IsNullOrWhiteSpace(search)) parts.Add("search=" + WebUtility.UrlEncode(search));
        if (tagId is { } t) parts.Add($"tag={t}");
        if (includeInactive) parts.Add("includeInactive=true");
        var q = parts.Count > 0 ? "?" + string.Join('&', parts) : "";
        return api.GetAsync<List<ClientListItemDto>>($"/api/crm/clients{q}");
    }

    public Task<ApiResult<ClientDto>> GetByIdAsync(Guid id) =>
        api.GetAsync<ClientDto>($"/api/crm/clients/{id}");

    /// <summary>
    /// The phone is always URL-encoded, so a leading '+' reaches the server as %2B instead of being
    /// read as a space.
    /// </summary>
    public Task<ApiResult<List<ClientLookupDto>>> LookupByPhoneAsync(string phone) =>
        api.GetAsync<List<ClientLookupDto>>(
            "/api/crm/clients/lookup?phone=" + WebUtility.UrlEncode(phone));

    public Task<ApiResult<List<ReservationDto>>> GetReservationsAsync(Guid id) =>
        api.GetAsync<List<ReservationDto>>($"/api/crm/clients/{id}/reservations");

    public Task<ApiResult<ClientDto>> CreateAsync(CreateClientRequest request) =>
        api.PostAsync<ClientDto>("/api/crm/clients", request);

    public Task<ApiResult<ClientDto>> UpdateAsync(Guid id, UpdateClientRequest request) =>
        api.PutAsync<ClientDto>($"/api/crm/clients/{id}", request);

    public Task<ApiResult<bool>> DeleteAsync(Guid id) =>
        api.DeleteAsync($"/api/crm/clients/{id}");

    public Task<ApiResult<List<ClientTagDto>>> GetTagsAsync() =>
        api.GetAsync<List<ClientTagDto>>("/api/crm/clients/tags");

    public Task<ApiResult<ClientTagDto>> CreateTagAsync(CreateClientTagRequest request) =>
        api.PostAsync<ClientTagDto>("/api/crm/clients/tags", request);

    public Task<ApiResult<ClientTagDto>> UpdateTagAsync(Guid id, UpdateClientTagRequest request) =>
        api.PutAsync<ClientTagDto>($"/api/crm/clients/tags/{id}", request);

    public Task<ApiResult<bool>> DeleteTagAsync(Guid id) =>
        api.DeleteAsync($"/api/crm/clients/tags/{id}");
}
