namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>Why a recipe line cannot be saved.</summary>
public enum RecipeLineIssue
{
    None,
    ReferenceDataMissing,
    ProductMissing,
    ProductUnitOutOfDate,
    UnitNotUsable,
}
