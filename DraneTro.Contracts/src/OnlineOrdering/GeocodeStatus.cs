/*
 * Four geocoding results, 1–4; zero is not a member.
 */
namespace DraneTro.Contracts.OnlineOrdering;

public enum GeocodeStatus
{
    Found = 1,
    NotFound = 2,
    NotPrecise = 3,
    Unavailable = 4,
}
