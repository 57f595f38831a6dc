/*
 * Two travel modes; the zero default value is Car.
 */
namespace DraneTro.Contracts.OnlineOrdering;

public enum CourierTravelMode
{
    Car = 0,
    Bike = 1,
}
