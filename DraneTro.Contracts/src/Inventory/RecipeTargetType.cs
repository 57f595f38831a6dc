/*
 * Three recipe target kinds numbered from 1, leaving zero unnamed.
 */
namespace DraneTro.Contracts.Inventory;

public enum RecipeTargetType
{
    OfferItem = 1,
    OfferItemVariant = 2,
    Modifier = 3,
}
