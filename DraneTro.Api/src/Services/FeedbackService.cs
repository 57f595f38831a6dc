using DraneTro.Api.Core;
using DraneTro.Contracts.Identity;

namespace DraneTro.Api.Services;

/// <summary>
/// User feedback — typed wrapper over the backend's <c>/api/feedback</c> endpoint.
/// </summary>
public class FeedbackService
{
    /// <summary>
    /// Every call goes through the shared client, so auth and result wrapping come from it.
    /// </summary>
    private readonly IApiClient _api;

    public FeedbackService(IApiClient api)
    {
        _api = api;
    }

    /// <summary>
    /// The route ends in an action-style segment rather than a plain resource path.
    /// </summary>
    public Task<ApiResult<FeedbackDto>> SubmitAsync(SubmitFeedbackRequest request)
        => _api.PostAsync<FeedbackDto>("/api/feedback/SubmitFeedback", request);
}
