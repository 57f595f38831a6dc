using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

/// <summary>
/// Request to create a new organization.
/// </summary>
public record CreateOrganizationRequest(
    [Required]
    string Name,

    [Required]
    string Slug,

    string? Description = null,
    string? Address = null,
    string? CountryCode = null,
    List<PhoneEntryRequest>? Phones = null,
    string? Email = null,

    // Category and color customization
    BusinessCategory? BusinessCategory = null,
    BusinessSubcategory? BusinessSubcategory = null,
    string? CompanyPrimaryColor = null,
    string? CompanySecondaryColor = null,

    // Demo data seeding
    bool SeedDemoData = false,
    DemoOrgPreset? DemoPreset = null,

    // Legal consent — version of the accepted terms. Optional.
    string? AcceptedTermsVersion = null,

    // Structured address components (optional), alongside the plain
    // Address/CountryCode fields above.
    OrganizationAddressDto? AddressParts = null
);
