/*
 * Pickup (1) or Delivery (2); zero is neither.
 */
namespace DraneTro.Contracts.OnlineOrdering;

public enum OnlineFulfillment
{
    Pickup = 1,
    Delivery = 2,
}
