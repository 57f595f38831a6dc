/*
 * Bundles an organization's profile: branding colors, currency, website, phones and social links.
 */
namespace DraneTro.Contracts.Identity;

/// <summary>
/// Id and Name are required; AdultAge falls back to 18 when omitted.
/// </summary>
public record OrganizationPublicInfoDto(
    Guid Id,
    string Name,
    string? Description,
    string? LogoUrl,
    string? CompanyPrimaryColor,
    string? CompanySecondaryColor,
    string? Currency,
    string? Website,
    List<PhoneEntryDto>? Phones,
    string? TripAdvisorUrl,
    string? GoogleUrl,
    string? InstagramUrl,
    string? FacebookUrl,
    int AdultAge = 18
);
