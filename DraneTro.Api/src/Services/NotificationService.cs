/*
 * Fetches the notification list, or dismisses a single notification by sending DELETE to its id
 * route through the injected IApiClient.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Notifications;

namespace DraneTro.Api.Services;

public class NotificationService
{
    private readonly IApiClient _api;
    public NotificationService(IApiClient api) { _api = api; }

    public Task<ApiResult<List<NotificationDto>>> GetAllAsync()
        => _api.GetAsync<List<NotificationDto>>("/api/notifications");

    /// <summary>
    /// Dismissing is a DELETE and yields ApiResult&lt;bool&gt;, with no DTO.
    /// </summary>
    public Task<ApiResult<bool>> DismissAsync(Guid id)
        => _api.DeleteAsync("/api/notifications/{id}".Replace("{id}", id.ToString()));
}
