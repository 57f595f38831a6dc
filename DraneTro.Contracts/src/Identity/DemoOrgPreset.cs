/*
 * Thirteen presets numbered 1–13; zero, the enum default, names none.
 */
namespace DraneTro.Contracts.Identity;

public enum DemoOrgPreset
{
    Restaurant = 1,
    Kebab = 2,
    CoffeeShop = 3,
    FoodTruck = 4,
    MarketStall = 5,
    FastFood = 6,
    Cafe = 7,
    Bakery = 8,
    Pizzeria = 9,
    BarPub = 10,
    FoodHall = 11,
    CoffeePoint = 12,
    MallKiosk = 13,
}
