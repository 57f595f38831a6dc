namespace DraneTro.Contracts.OnlineOrdering;

using System.ComponentModel.DataAnnotations;
using DraneTro.Contracts.Identity;

/// <summary>
/// Carries only the city name; the context record also exposes the city directly as an optional
/// string.
/// </summary>
public record VenueCityDto(string City);

/// <summary>
/// Public context for the online ordering page: venue profile and settings.
/// </summary>
public record OnlineOrderingContextDto(
    Guid OrganizationId,
    string Slug,
    string Name,
    string? LogoUrl,
    string Currency,
    string? CountryCode,
    string TimeZone,
    bool IsActive,
    bool ModuleEnabled,
    bool CrmEnabled,
    bool Paused,
    IReadOnlyList<WorkingHoursEntryDto> WorkingHours,
    OnlineOrderingSettingsDto Settings,
    OnlineBusyDto? Busy = null,
    string? VenueAddress = null,
    int SmsPerMonth = 0,
    string? VenueCity = null);

/// <summary>A carted line with its selected modifier options.</summary>
public record OnlineOrderLineRequest(
    Guid OfferItemId,
    Guid? VariantId,
    [Range(1, 99)] int Quantity,
    IReadOnlyList<Guid> ModifierIds,
    [MaxLength(200)] string? Notes = null);

/// <summary>Checkout contact.</summary>
public record OnlineCustomerDto(
    [Required][MaxLength(100)] string Name,
    [Required][MaxLength(32)] string Phone,
    [MaxLength(200)] string? Email);
