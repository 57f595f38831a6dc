/*
 * Three route-lookup results, 1–3; zero is not a member.
 */
namespace DraneTro.Contracts.OnlineOrdering;

public enum CourierRouteStatus
{
    Found = 1,
    NotFound = 2,
    Unavailable = 3,
}
