/*
 * Lists the demo organization presets offered at sign-up, each paired with the localization key
 * for its label, and looks up the key for a given preset.
 */
using System.Collections.Generic;
using System.Linq;
using DraneTro.Contracts.Identity;

namespace DraneTro.Core.ViewModels;

public static class SignUpPresets
{
    /// <summary>
    /// Callers that enumerate this list see the presets in the order they appear here.
    /// </summary>
    public static readonly IReadOnlyList<(DemoOrgPreset Preset, string LabelKey)> Options =
    [
        (DemoOrgPreset.Restaurant,  "signup.demoType.restaurant"),
        (DemoOrgPreset.Kebab,   "signup.demoType.kebab"),
        (DemoOrgPreset.CoffeeShop,  "signup.demoType.coffeeshop"),
        (DemoOrgPreset.FoodTruck,   "signup.demoType.foodtruck"),
        (DemoOrgPreset.MarketStall, "signup.demoType.marketstall"),
        (DemoOrgPreset.FastFood,    "signup.demoType.fastfood"),
        (DemoOrgPreset.Cafe,        "signup.demoType.cafe"),
        (DemoOrgPreset.Bakery,      "signup.demoType.bakery"),
        (DemoOrgPreset.Pizzeria,    "signup.demoType.pizzeria"),
        (DemoOrgPreset.BarPub,      "signup.demoType.barpub"),
        (DemoOrgPreset.FoodHall,    "signup.demoType.foodhall"),
        (DemoOrgPreset.CoffeePoint, "signup.demoType.coffeepoint"),
        (DemoOrgPreset.MallKiosk,   "signup.demoType.mallkiosk"),
    ];

    /// <summary>
    /// When no entry matches, FirstOrDefault returns a default tuple whose LabelKey is null, so the
    /// none key is returned instead.
    /// </summary>
    public static string LabelKey(DemoOrgPreset preset)
        => Options.FirstOrDefault(o => o.Preset == preset).LabelKey
           ?? "signup.demoType.none";
}
