/*
 * Three provider choices, 1–3; zero selects none of them.
 */
namespace DraneTro.Contracts.OnlineOrdering;

public enum GeocoderProvider
{
    Nominatim = 1,
    Google = 2,
    Mapbox = 3,
}
