/*
 * Fifteen fixed categories numbered 1–15 without gaps, with Other last at 15; zero, the enum's
 * default value, is not one of them.
 */
namespace DraneTro.Contracts.Inventory;

/// <summary>
/// Fixed standard product categories for inventory.
/// </summary>
public enum StandardProductCategory
{
    FruitsVegetables = 1,
    MeatPoultry = 2,
    FishSeafood = 3,
    DairyEggs = 4,
    BakeryBread = 5,
    DryGoodsGrains = 6,
    SpicesSeasonings = 7,
    SaucesCondiments = 8,
    Beverages = 9,
    PackagingDisposables = 10,
    AlcoholicBeverages = 11,
    CleaningSupplies = 12,
    KitchenSuppliesEquipment = 13,
    PersonalCareHygiene = 14,
    Other = 15,
}
