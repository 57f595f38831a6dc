namespace DraneTro.Contracts.Identity;

/// <summary>
/// Optional members sit last and carry defaults so callers built before they existed still compile.
/// Null in AddressParts means no address on file, while Address stays a separate string. AdultAge
/// defaults to 18 when the sender omits it.
/// </summary>
public record OrganizationDto(
    Guid Id,
    string Name,
    string Slug,
    string? Description,
    string? LogoUrl,
    string? Address,
    string CountryCode,
    List<PhoneEntryDto> Phones,
    string? Email,
    string? Website,
    string? TripAdvisorUrl,
    string? GoogleUrl,
    string? InstagramUrl,
    string? FacebookUrl,
    string? Nip,
    BusinessCategory? BusinessCategory,
    BusinessSubcategory? BusinessSubcategory,
    string? CompanyPrimaryColor,
    string? CompanySecondaryColor,
    string TimeZone,
    string Currency,
    bool IsActive,
    OrganizationOrigin Origin,
    bool HasDedicatedDatabase,
    string? SubscriptionPlan,
    DateTime? SubscriptionExpiresAt,
    DateTime CreatedAt,
    DateTime? UpdatedAt,
    List<WorkingHoursEntryDto> WorkingHours,
    /// <summary>
    /// Version of legal documents (Terms / Privacy Policy) accepted by the organization.
    /// </summary>
    string? AcceptedTermsVersion = null,
    DateTime? TermsAcceptedAt = null,
    /// <summary>
    /// Demo preset selected at seed time.
    /// </summary>
    DemoOrgPreset? DemoPreset = null,
    /// <summary>
    /// Structured address. Null when the org has no address on file.
    /// </summary>
    OrganizationAddressDto? AddressParts = null,

    /// <summary>
    /// Minimum legal age for age-restricted items.
    /// </summary>
    int AdultAge = 18);
