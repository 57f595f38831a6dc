using System.Linq;
using System;

namespace DraneTro.Contracts.Identity;

/// <summary>The organization's address as separate parts (see <see cref="OrganizationAddress"/> for rendering).</summary>
public record OrganizationAddressDto(string? Street, string? HouseNumber, string? PostalCode, string? City, string? Details);

/// <summary>Organization-address rules: storage caps and formatting.</summary>
/// <remarks>
/// The parts are kept separate because the line order is country-dependent: German mail puts the number
/// after the street and the postal code before the city (<c>Musterstraße 1, 10115 Berlin</c>), US mail puts
/// the number before the street and the city before the postal code (<c>123 Main Street, Springfield, IL 62701</c>).
/// <c>Details</c> is the room/floor/suite line.
/// </remarks>
public static class OrganizationAddress
{
    /// <summary>
    /// Caps apply to part lengths as given; TooLong does not trim, so callers wanting trimmed
    /// limits must Normalize first.
    /// </summary>
    public const int MaxStreetLength = 150;
    public const int MaxHouseNumberLength = 20;
    public const int MaxPostalCodeLength = 20;
    public const int MaxCityLength = 100;
    public const int MaxDetailsLength = 150;

    /// <summary>Number-first layout (house number before the street). Everywhere else the street leads.</summary>
    private static readonly System.Collections.Generic.HashSet<string> NumberFirst = new(System.StringComparer.OrdinalIgnoreCase)
        { "US", "GB", "IE", "CA", "AU", "FR", "LU" };

    /// <summary>City before postal code; everywhere else the postal code leads.</summary>
    private static readonly System.Collections.Generic.HashSet<string> PostalAfterCity = new(System.StringComparer.OrdinalIgnoreCase)
        { "US", "GB", "IE", "CA", "AU" };

    /// <summary>Trims blanks into <see langword="null"/>; <see langword="null"/> when nothing stays.</summary>
    public static OrganizationAddressDto? Normalize(OrganizationAddressDto? parts)
    {
        // Null input passes straight through as null.
        if (parts is null) return null;
        // Every part is cleaned on its own, so whitespace-only input turns into null here and
        // never reaches Join or the length checks made on this result.
        var normalized = new OrganizationAddressDto(Clean(parts.Street), Clean(parts.HouseNumber), Clean(parts.PostalCode), Clean(parts.City), Clean(parts.Details));
        // Returns null rather than an all-null record, so callers can treat "no address" as one
        // case.
        return normalized.Street is not null || normalized.HouseNumber is not null || normalized.PostalCode is not null || normalized.City is not null || normalized.Details is not null ? normalized : null;
    }

    /// <summary>The first of <see cref="MaxStreetLength"/>/<see cref="MaxHouseNumberLength"/>/<see cref="MaxPostalCodeLength"/>/<see cref="MaxCityLength"/>/<see cref="MaxDetailsLength"/> the parts overflow
    /// (<see langword="null"/> when they all fit).</summary>
    public static string? TooLong(OrganizationAddressDto? parts)
        => parts is null ? null :
           parts.Street?.Length > MaxStreetLength ? nameof(parts.Street) :
           parts.HouseNumber?.Length > MaxHouseNumberLength ? nameof(parts.HouseNumber) :
           parts.PostalCode?.Length > MaxPostalCodeLength ? nameof(parts.PostalCode) :
           parts.City?.Length > MaxCityLength ? nameof(parts.City) :
           parts.Details?.Length > MaxDetailsLength ? nameof(parts.Details) :
           null;

    /// <summary>Postal-address text from the parts, or <see langword="null"/> when there are none.</summary>
    /// <param name="countryCode">Picks the line order (<see cref="NumberFirst"/> / <see cref="PostalAfterCity"/>).</param>
    public static string? Format(string? countryCode, OrganizationAddressDto? parts)
        => Join(countryCode, Normalize(parts), withDetails: true);

    /// <summary>Search-friendly text without the room/suite line.</summary>
    public static string? MapLine(string? countryCode, OrganizationAddressDto? parts)
        => Join(countryCode, Normalize(parts), withDetails: false);

    /// <summary>Comma-joined address: street block (<see cref="NumberFirst"/>-aware), optional details, city/postal
    /// block (<see cref="PostalAfterCity"/>-aware).</summary>
    private static string? Join(string? countryCode, OrganizationAddressDto? p, bool withDetails)
    {
        if (p is null) return null;
        // A null country code becomes empty so the set lookups never see null; any code outside
        // both sets gets street-first and postal-first order.
        var country = countryCode ?? string.Empty;
        // Example: DE with Street "Musterstraße" and HouseNumber "1" gives "Musterstraße 1"; US
        // with "Main Street" and "123" gives "123 Main Street".
        var street = NumberFirst.Contains(country) ? Spaced(p.HouseNumber, p.Street) : Spaced(p.Street, p.HouseNumber);
        var postalLine = PostalAfterCity.Contains(country) ? Spaced(p.City, p.PostalCode) : Spaced(p.PostalCode, p.City);
        // Null and empty parts are dropped before joining, so a missing block leaves no stray ",
        // ". Example: US with only City "Springfield" and PostalCode "IL 62701" gives "Springfield
        // IL 62701".
        var joined = string.Join(", ", new[] { street, withDetails ? p.Details : null, postalLine }.Where(s => !string.IsNullOrEmpty(s)));
        // Stays null rather than empty when no part survived, matching Normalize's empty case.
        return joined.Length > 0 ? joined : null;
    }

    /// <summary>Two parts on one line, skipping the blank one; null when both are.</summary>
    private static string? Spaced(string? a, string? b) => new[] { a, b }.Where(s => !string.IsNullOrEmpty(s)) is { } parts
        && string.Join(" ", parts) is { Length: > 0 } line ? line : null;

    /// <summary>
    /// Only the ends are trimmed; inner spaces stay as entered.
    /// </summary>
    private static string? Clean(string? value) => string.IsNullOrWhiteSpace(value) ? null : value.Trim();
}
