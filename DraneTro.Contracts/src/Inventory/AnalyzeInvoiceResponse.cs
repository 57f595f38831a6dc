/*
 * Shapes the invoice analysis result: one entry per line, saying whether it matched a supplier
 * item or a product, the recommended next step, and product match suggestions.
 */
namespace DraneTro.Contracts.Inventory;

public enum InvoiceMatchKind { SupplierItem, Product }

public enum InvoiceRecommendation
{
    NeedsSupplierItem,
    ProductMatchKnownSupplier,
    ProductMatchNewSupplier,
}

public record InvoiceLineAnalysis(
    int Index,
    InvoiceMatchKind Kind,
    InvoiceRecommendation Recommendation,
    Guid? SupplierItemId,
    Guid? ProductId,
    IReadOnlyList<ProductMatchDto> Suggestions,
    Guid? UnitId,
    decimal? PackQuantity,
    string? PackLabel);

public record AnalyzeInvoiceResponse(IReadOnlyList<InvoiceLineAnalysis> Lines);
