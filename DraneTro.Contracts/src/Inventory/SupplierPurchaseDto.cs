/*
 * Per-supplier purchase totals with a nullable SupplierId; Products is an integer count.
 */
namespace DraneTro.Contracts.Inventory;

public record SupplierPurchaseDto(
    Guid? SupplierId,
    string SupplierName,
    Guid CategoryId,
    decimal Spend,
    IReadOnlyList<Guid> DeliveryIds,
    int Products);
