/*
 * Bundles product and supplier purchase rows for one date range.
 */
namespace DraneTro.Contracts.Inventory;

public record PurchasesReportDto(
    DateTime From,
    DateTime To,
    IReadOnlyList<ProductPurchaseDto> Products,
    IReadOnlyList<SupplierPurchaseDto> Suppliers);
