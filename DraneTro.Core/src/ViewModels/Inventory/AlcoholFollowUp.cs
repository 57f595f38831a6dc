using DraneTro.Contracts.Common;
using DraneTro.Core.Inventory;

namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>The confirmation the product form raises after saving an
/// alcoholic product: the listed dishes conflict with its alcohol
/// attributes. <paramref name="Applied"/> defaults to 0.</summary>
public sealed record AlcoholFollowUp(
    string ProductName,
    AlcoholCategory? Category,
    IReadOnlyList<DishAlcoholMismatch> Dishes,
    int Applied = 0);
