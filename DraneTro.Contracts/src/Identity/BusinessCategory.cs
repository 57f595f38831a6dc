/*
 * Each subcategory's hundreds digit equals a category value, e.g. Beauty 201, Service 2.
 */
namespace DraneTro.Contracts.Identity;

public enum BusinessCategory
{
    Gastronomy = 1,
    Service = 2,
    Sales = 3,
}

public enum BusinessSubcategory
{
    FoodPoint = 101,
    FoodTruck = 102,
    Restaurant = 103,
    Beauty = 201,
    Car = 202,
    Stall = 301,
    Shop = 302,
}
