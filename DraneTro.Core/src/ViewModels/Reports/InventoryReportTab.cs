namespace DraneTro.Core.ViewModels.Reports;

/// <summary>The tabs of the inventory report.</summary>
public enum InventoryReportTab
{
    StockValue,
    Purchases,
    Usage,
    Variance,
}
