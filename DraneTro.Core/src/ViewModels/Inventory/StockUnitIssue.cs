namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>Why a stock movement's unit cannot be used.</summary>
public enum StockUnitIssue
{
    None,
    ReferenceDataMissing,
    ProductUnitOutOfDate,
    NoUnitChosen,
    UnitNotUsable,
}
