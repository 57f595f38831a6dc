/*
 * Defines the input for analysing a supplier invoice, as lines priced per unit with optional pack
 * quantities.
 */
namespace DraneTro.Contracts.Inventory;

/// <summary>Ligne de facture fournisseur.</summary>
public record InvoiceLineInput(
    string? Name,
    string? Sku,
    decimal Quantity,
    Guid? UnitId,
    string? UnitText,
    decimal? PackQuantity,
    decimal UnitPrice);

/// <summary>
/// SupplierId is nullable, so a request can carry invoice lines without naming a supplier.
/// </summary>
public record AnalyzeInvoiceRequest(Guid? SupplierId, IReadOnlyList<InvoiceLineInput> Lines);
