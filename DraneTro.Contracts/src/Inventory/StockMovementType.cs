/*
 * Nine movement kinds with explicit values from 1 to 11.
 */
namespace DraneTro.Contracts.Inventory;

public enum StockMovementType
{
    Receipt = 1,
    Consumption = 2,
    Waste = 3,
    Adjustment = 4,
    Return = 6,
    RefundRestock = 7,
    Sale = 9,
    Opening = 10,
    Transfer = 11,
}
