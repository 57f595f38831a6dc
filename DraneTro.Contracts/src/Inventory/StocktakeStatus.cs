/*
 * Three stocktake states, 1–3; zero names none of them.
 */
namespace DraneTro.Contracts.Inventory;

public enum StocktakeStatus
{
    Draft = 1,
    Completed = 2,
    Cancelled = 3,
}
