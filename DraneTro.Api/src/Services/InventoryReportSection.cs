/*
 * Names the seven inventory report sections, from stock value through waste to variance.
 */
namespace DraneTro.Api.Services;

public enum InventoryReportSection { StockValue, Purchases, Suppliers, Usage, WasteReasons, WasteStaff, Variance }
