using System.Text.RegularExpressions;
using DraneTro.Contracts.CRM;

namespace DraneTro.Core.ViewModels.Invoicing;

/// <summary>
/// Best-effort <see cref="ClientAddressRequest"/> out of a free-text address.
///
/// Two lines — a street line and a <c>postal city</c> line — map onto the
/// structured fields the invoice inherits; a second line of any other shape
/// travels as a city. Parsing failures are not errors: a text that does not
/// parse simply commits no invoice address.
/// </summary>
public static partial class BuyerAddressParser
{
    // "ul. Marszałkowska 10/4" — the Polish street word is optional, the number
    // with its letter and flat number the point.
    [GeneratedRegex(@"^(?<street>.+?)\s+(?<house>\d+[A-Za-z]?)(?:\s*/\s*(?<flat>[0-9A-Za-z]+))?$")]
    private static partial Regex StreetLine();

    // "00-640 Warszawa" / "53123 Wrocław" — a dashed postal code or four to five
    // bare digits, then the city.
    [GeneratedRegex(@"^(?<postal>\d{2}-\d{3}|\d{4,5})\s+(?<city>.+)$")]
    private static partial Regex CityLine();

    // "Marszałkowska 10 lok. 4" — a flat word at the end of the street means the
    // number matched was the flat's, not the house's.
    [GeneratedRegex(@"\s(?:lok|lokal|m|mieszk|mieszkanie|apt|apartment|flat|whg|wohnung|кв|квартира)\.?$",
        RegexOptions.IgnoreCase)]
    private static partial Regex FlatMarker();

    public static ClientAddressRequest? TryParse(string? text, string? countryCode)
    {
        if (string.IsNullOrWhiteSpace(text)) return null;

        // Commas split too, so "Cicha 37, 00-640 Warszawa" is two lines; a third comma part
        // rejects the whole text.
        var lines = text.Split(['\n', ','],
            StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
        // More than two parts is refused rather than guessed at, so nothing half-right lands on
        // the invoice.
        if (lines.Length is 0 or > 2) return null;

        var street = StreetLine().Match(lines[0]);
        // A first line with no trailing house number, e.g. "Rynek", yields no address at all.
        if (!street.Success) return null;

        // "Cicha 37 lok. 4" would otherwise take the flat number as the house number.
        if (FlatMarker().IsMatch(street.Groups["street"].Value)) return null;

        string? postalCode = null;
        string? city = null;
        if (lines.Length == 2)
        {
            // A second line without a postal code keeps the whole line as city and leaves
            // postalCode null.
            var cityLine = CityLine().Match(lines[1]);
            if (cityLine.Success)
            {
                postalCode = cityLine.Groups["postal"].Value;
                city = cityLine.Groups["city"].Value;
            }
            else
            {
                city = lines[1];
            }
        }

        var flat = street.Groups["flat"];
        // Example: "Marszałkowska 10/4\n00-640 Warszawa" gives street "Marszałkowska", number
        // "10", flat "4", postal "00-640", city "Warszawa".
        return new ClientAddressRequest(
            Street: street.Groups["street"].Value,
            HouseNumber: street.Groups["house"].Value,
            City: city,
            Region: null,
            Flat: flat.Success ? flat.Value : null,
            PostalCode: postalCode,
            CountryCode: string.IsNullOrWhiteSpace(countryCode) ? null : countryCode);
    }
}
