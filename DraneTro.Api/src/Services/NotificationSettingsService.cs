/*
 * Reads and saves one notification settings resource at a fixed route, with no id: GET returns it,
 * and PUT sends the update request.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Notifications;

namespace DraneTro.Api.Services;

public class NotificationSettingsService
{
    private readonly IApiClient _api;
    public NotificationSettingsService(IApiClient api) { _api = api; }

    public Task<ApiResult<NotificationSettingsDto>> GetAsync()
        => _api.GetAsync<NotificationSettingsDto>("/api/notification-settings");

    /// <summary>
    /// The PUT returns the settings DTO the server sends back, so callers can show the saved state.
    /// </summary>
    public Task<ApiResult<NotificationSettingsDto>> SaveAsync(UpdateNotificationSettingsRequest request)
        => _api.PutAsync<NotificationSettingsDto>("/api/notification-settings", request);
}
