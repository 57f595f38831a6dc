/*
 * Reads the caller's own subscription and SMS usage through "/me" routes, and reads or upserts any
 * organization's subscription by organization id.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Identity;

namespace DraneTro.Api.Services;

public class SubscriptionService
{
    private const string Base = "/api/subscriptions";

    private readonly IApiClient _api;

    public SubscriptionService(IApiClient api) { _api = api; }

    /// <summary>Returns the caller's own subscription.</summary>
    public Task<ApiResult<SubscriptionDto>> GetMineAsync()
        => _api.GetAsync<SubscriptionDto>("/api/subscriptions/me");

    public Task<ApiResult<SmsUsageDto>> GetMySmsUsageAsync()
        => _api.GetAsync<SmsUsageDto>("/api/subscriptions/me/sms-usage");

    public Task<ApiResult<SubscriptionDto>> GetByOrganizationAsync(Guid organizationId)
        => _api.GetAsync<SubscriptionDto>($"{Base}/{organizationId}");

    /// <summary>
    /// Upsert is a PUT on the same path that GetByOrganizationAsync reads, keyed by organization
    /// id.
    /// </summary>
    public Task<ApiResult<SubscriptionDto>> UpsertAsync(Guid organizationId, UpsertSubscriptionRequest request)
        => _api.PutAsync<SubscriptionDto>($"{Base}/{organizationId}", request);
}
