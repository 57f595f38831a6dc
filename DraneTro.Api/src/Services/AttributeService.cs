/*
 * Reads and changes the attribute configuration through /api/attributes and assigns attributes to
 * offer items and categories. Each write wraps its arguments in a request record before handing it
 * to IApiClient.
 */
using DraneTro.Api.Core;
using DraneTro.Contracts.Catalog;

namespace DraneTro.Api.Services;

public class AttributeService
{
  private readonly IApiClient _api;

  public AttributeService(IApiClient api) => _api = api;

  public Task<ApiResult<AttributeConfigDto>> GetConfigAsync()
    => _api.GetAsync<AttributeConfigDto>("/api/attributes");

  public Task<ApiResult<AttributeConfigDto>> UpdateEnabledAsync(long enabledAttributes)
    => _api.PutAsync<AttributeConfigDto>("/api/attributes/config",
      new UpdateEnabledAttributesRequest(enabledAttributes));

  public Task<ApiResult<AttributeConfigDto>> UpdateSettingsAsync(AttributeSettingsDto settings)
    => _api.PutAsync<AttributeConfigDto>("/api/attributes/settings",
      new UpdateAttributeSettingsRequest(settings));

  /// <summary>
  /// One endpoint serves both directions: assign goes into the request unchanged, and categoryIds
  /// is sent as null when the caller passes none.
  /// </summary>
  public Task<ApiResult<bool>> SetAssignmentsAsync(long attribute, bool assign, IReadOnlyList<Guid> offerItemIds, IReadOnlyList<Guid>? categoryIds = null)
    => _api.PostAsync("/api/attributes/assignments",
      new SetAttributeAssignmentRequest(attribute, assign, offerItemIds, categoryIds));
}
