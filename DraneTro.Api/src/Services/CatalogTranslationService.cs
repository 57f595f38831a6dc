using DraneTro.Api.Core;

namespace DraneTro.Api.Services;

/// <summary>
/// One translation row as the API returns it from
/// GET /api/catalog/translations.
/// </summary>
public record CatalogTranslationItemDto(
    string EntityType,
    Guid EntityId,
    string FieldName,
    string TranslatedText);

/// <summary>
/// Translation rows plus the character limit and the count already used against it.
/// </summary>
public record TranslationsResponseDto(
    List<CatalogTranslationItemDto> Items,
    int MaxChars,
    int UsedChars);

/// <summary>
/// Typed calls to read and clear catalog translations.
/// </summary>
public class CatalogTranslationService
{
    private readonly IApiClient _api;

    public CatalogTranslationService(IApiClient api) => _api = api;

    /// <summary>
    /// Fetch catalog translations in the requested language.
    /// </summary>
    public Task<ApiResult<TranslationsResponseDto>> GetTranslationsAsync(string lang)
        => _api.GetAsync<TranslationsResponseDto>(
            $"/api/catalog/translations?lang={Uri.EscapeDataString(lang)}");

    /// <summary>
    /// Clear the translation cache (all languages if <paramref name="lang"/>
    /// is null or blank).
    /// </summary>
    public Task<ApiResult<bool>> ClearCacheAsync(string? lang = null)
    {
        // With no lang the DELETE goes to the bare path, which the summary describes as clearing
        // all languages.
        var url = "/api/catalog/translations";
        // Whitespace-only lang counts as none, so "  " clears everything rather than sending an
        // empty language.
        if (!string.IsNullOrWhiteSpace(lang))
            url += $"?lang={Uri.EscapeDataString(lang)}";
        return _api.DeleteAsync(url);
    }
}
