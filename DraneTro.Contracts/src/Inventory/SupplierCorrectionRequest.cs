namespace DraneTro.Contracts.Inventory;

/// <summary>
/// Requested correction of the lines of an existing supplier receipt.
/// </summary>
public record SupplierCorrectionRequest(
    Guid ReceiptBatchId,
    string? DocumentNumber,
    DateTime? OccurredAt,
    IReadOnlyList<SupplierCorrectionLine> Lines,
    Guid? SourceDocumentId = null);
