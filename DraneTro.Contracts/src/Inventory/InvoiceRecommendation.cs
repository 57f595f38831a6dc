/*
 * Two recommendations, 1 and 2; zero is not a member.
 */
namespace DraneTro.Contracts.Inventory;

public enum InvoiceRecommendation
{
    AddToExisting = 1,
    CreateNew = 2,
}
