/*
 * Five kitchen order states, 1–5; zero names none of them.
 */
namespace DraneTro.Contracts.KDS;

public enum KitchenOrderStatus
{
    Pending = 1,
    InProgress = 2,
    Ready = 3,
    Bumped = 4,
    Cancelled = 5,
}
