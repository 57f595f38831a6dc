/*
 * Wraps the organization endpoints of the HTTP API in async methods, one per route, over the
 * injected IApiClient. Ids go into the path through template Replace, while slugs are escaped
 * first. Some routes act on the caller's own organization through "me" instead of an id.
 * Activation, deactivation, deletion, provisioning and logo deletion use the client's non-generic
 * overloads, which return ApiResult<bool>, while the other methods read DTOs. Nothing is cached,
 * so calls are independent.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Identity;
using System.Net.Http;

namespace DraneTro.Api.Services
{
    public class OrganizationService
    {
        private readonly IApiClient _api;

        public OrganizationService(IApiClient api)
        {
            _api = api;
        }

        public Task<ApiResult<List<OrganizationDto>>> GetAllAsync(bool includeInactive = false)
        {
            // includeInactive is always written as a lowercase true or false literal, so the query
            // string is present even for the default.
            return _api.GetAsync<List<OrganizationDto>>("/api/organizations" + "?includeInactive=" + (includeInactive ? "true" : "false"));
        }

        public Task<ApiResult<List<OrganizationOwnerDto>>> GetOwnersAsync()
        {
            return _api.GetAsync<List<OrganizationOwnerDto>>("/api/organizations/owners");
        }

        public Task<ApiResult<List<OrganizationActivityDto>>> GetActivityAsync()
        {
            return _api.GetAsync<List<OrganizationActivityDto>>("/api/organizations/activity");
        }

        public Task<ApiResult<OrganizationDto>> GetByIdAsync(Guid id)
        {
            return _api.GetAsync<OrganizationDto>("/api/organizations/{id}".Replace("{id}", id.ToString()));
        }

        public Task<ApiResult<OrganizationDto>> GetMeAsync()
        {
            return _api.GetAsync<OrganizationDto>("/api/organizations/me");
        }

        public Task<ApiResult<OrganizationDto>> GetBySlugAsync(string slug)
        {
            // EscapeDataString keeps a slug that contains "/", "?" or "#" inside one path segment.
            return _api.GetAsync<OrganizationDto>("/api/organizations/slug/{slug}".Replace("{slug}", Uri.EscapeDataString(slug)));
        }

        public Task<ApiResult<OrganizationPublicInfoDto>> GetPublicInfoBySlugAsync(string slug)
        {
            // Calls the same route as GetBySlugAsync, and only the type the response is read into
            // differs.
            return _api.GetAsync<OrganizationPublicInfoDto>("/api/organizations/slug/{slug}".Replace("{slug}", Uri.EscapeDataString(slug)));
        }

        public Task<ApiResult<OrganizationDto>> CreateAsync(CreateOrganizationRequest request)
        {
            return _api.PostAsync<OrganizationDto>("/api/organizations", request, throwOnFailure: false);
        }

        public Task<ApiResult<OrganizationDto>> UpdateAsync(Guid id, UpdateOrganizationRequest request)
        {
            return _api.PutAsync<OrganizationDto>("/api/organizations/{id}".Replace("{id}", id.ToString()), request);
        }

        public Task<ApiResult<OrganizationDto>> UpdateAdultAgeAsync(int adultAge)
        {
            // Takes no id, because the "me" route applies the age to the caller's own
            // organization. The value is wrapped in UpdateAdultAgeRequest.
            return _api.PutAsync<OrganizationDto>("/api/organizations/me/adult-age", new UpdateAdultAgeRequest(adultAge));
        }

        public Task<ApiResult<List<OrganizationClientInfoDto>>> GetClientInfoAsync()
        {
            return _api.GetAsync<List<OrganizationClientInfoDto>>("/api/organizations/client-info");
        }

        public Task<ApiResult<OrganizationClientInfoDto>> UpdateClientInfoAsync(Guid id, UpdateOrganizationClientInfoRequest request)
        {
            // Addresses one organization's client info by id, while GetClientInfoAsync lists
            // entries without one.
            return _api.PutAsync<OrganizationClientInfoDto>("/api/organizations/{id}/client-info".Replace("{id}", id.ToString()), request);
        }

        public Task<ApiResult<OrganizationDto>> UpdateSubscriptionAsync(Guid id, UpdateSubscriptionRequest request)
        {
            return _api.PutAsync<OrganizationDto>("/api/organizations/{id}/subscription".Replace("{id}", id.ToString()), request);
        }

        public Task<ApiResult<bool>> ActivateAsync(Guid id)
        {
            // Posts a null body, and the outcome comes back as ApiResult<bool> rather than a DTO,
            // as with DeactivateAsync and ProvisionDatabaseAsync.
            return _api.PostAsync("/api/organizations/{id}/activate".Replace("{id}", id.ToString()), null);
        }

        public Task<ApiResult<bool>> DeactivateAsync(Guid id)
        {
            return _api.PostAsync("/api/organizations/{id}/deactivate".Replace("{id}", id.ToString()), null);
        }

        public Task<ApiResult<CheckOrganizationUniqueResponse>> CheckUniqueAsync(CheckOrganizationUniqueRequest request)
        {
            // Of the POST calls here, only this one and CreateAsync pass throwOnFailure: false.
            return _api.PostAsync<CheckOrganizationUniqueResponse>("/api/organizations/check-unique", request, throwOnFailure: false);
        }

        public Task<ApiResult<bool>> DeleteAsync(Guid id)
        {
            return _api.DeleteAsync("/api/organizations/{id}".Replace("{id}", id.ToString()));
        }

        // Re-runs provisioning for an org (Platform.Admin only).
        public Task<ApiResult<bool>> ProvisionDatabaseAsync(Guid id)
        {
            return _api.PostAsync("/api/organizations/{id}/provision-database".Replace("{id}", id.ToString()), null);
        }

        // Upload/replace the org logo (multipart). Returns the updated org DTO.
        public Task<ApiResult<OrganizationDto>> UploadLogoAsync(Guid id, MultipartFormDataContent form)
        {
            // The caller builds the multipart form, and this method only supplies the route.
            return _api.PostFormAsync<OrganizationDto>("/api/organizations/{id}/logo".Replace("{id}", id.ToString()), form);
        }

        public Task<ApiResult<bool>> DeleteLogoAsync(Guid id)
        {
            return _api.DeleteAsync("/api/organizations/{id}/logo".Replace("{id}", id.ToString()));
        }
    }
}
