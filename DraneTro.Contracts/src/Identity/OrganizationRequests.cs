namespace DraneTro.Contracts.Identity;

using System.ComponentModel.DataAnnotations;

/// <summary>Request model for updating organization details.</summary>
public record UpdateOrganizationRequest(
    [Required] string Name,
    string Description,
    string LogoUrl,
    string Address,
    string CountryCode,
    List<PhoneEntryRequest> Phones,
    string Email,
    string Website,
    string TripAdvisorUrl,
    string GoogleUrl,
    string InstagramUrl,
    string FacebookUrl,
    BusinessCategory? BusinessCategory,
    BusinessSubcategory? BusinessSubcategory,
    string CompanyPrimaryColor,
    string CompanySecondaryColor,
    [Required] string TimeZone,
    [Required] string Currency,
    List<WorkingHoursEntryRequest>? WorkingHours = null,
    string? Nip = null,
    OrganizationAddressDto? AddressParts = null
);

/// <summary>Request model for updating the adult age threshold (organization admin).</summary>
public record UpdateAdultAgeRequest(int AdultAge);

/// <summary>Request model for updating organization subscription plan and expiry (platform staff).</summary>
public record UpdateSubscriptionRequest(string Plan, DateTime? ExpiresAt);

/// <summary>Request model for migrating an organization tenant to a dedicated database.</summary>
public record MigrateTenantDatabaseRequest(Guid OrganizationId, string Slug);

/// <summary>Organization database routing info for platform admins.</summary>
public record OrganizationDatabaseInfoDto(Guid OrganizationId, bool HasDedicatedDatabase, string Slug, string? TimeZone = null);
