/*
 * Five delivery-check results, 1–5; zero is not a member.
 */
namespace DraneTro.Contracts.OnlineOrdering;

public enum DeliveryCheckStatus
{
    InZone = 1,
    OutsideArea = 2,
    AddressNotFound = 3,
    NotPrecise = 4,
    Unavailable = 5,
}
