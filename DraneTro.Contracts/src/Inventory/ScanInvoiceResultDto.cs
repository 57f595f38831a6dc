namespace DraneTro.Contracts.Inventory;

/// <summary>
/// Lines reuses the analyze request's line type, so the scanned lines can be sent for analysis
/// unchanged.
/// </summary>
public record ScanInvoiceResultDto(
    string? SupplierName,
    string? SupplierTaxId,
    Guid? SupplierId,
    string? DocumentNumber,
    DateOnly? Date,
    IReadOnlyList<InvoiceLineInput> Lines,          // el mismo tipo que ya usa analyze
    IReadOnlyList<InvoiceLineAnalysis> Analysis);
