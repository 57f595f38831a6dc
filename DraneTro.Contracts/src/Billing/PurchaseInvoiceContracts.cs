/*
 * Records that carry purchase invoice data: a full invoice view built around a summary, a list
 * filter with paging, a status change request, and the outcome of one sync run.
 */
namespace DraneTro.Contracts.Billing;

/// <summary>Full view of an invoice.</summary>
public record PurchaseInvoiceDto(
    PurchaseInvoiceSummaryDto Summary,
    string? SellerAddress,
    DateOnly? SaleDate,
    DateOnly? PaymentDue,
    string? CorrectedInvoiceNumber,
    string? CorrectedKsefNumber,
    string? CorrectionReason,
    IReadOnlyList<PurchaseInvoiceLineDto> Lines,
    string? ParseProblem,
    PurchaseInvoiceSummaryDto? CorrectedPurchase = null);

/// <summary>
/// Each criterion defaults to null, and paging defaults to Page 1 with PageSize 50.
/// </summary>
public record PurchaseInvoiceListFilter(
    PurchaseInvoiceStatus? Status = null,
    DateOnly? From = null,
    DateOnly? To = null,
    string? Search = null,
    int Page = 1,
    int PageSize = 50);

/// <summary>
/// ReceiptBatchId defaults to null, so a request may carry only the new status.
/// </summary>
public record SetPurchaseInvoiceStatusRequest(PurchaseInvoiceStatus Status, Guid? ReceiptBatchId = null);

/// <summary>Result of one sync run.</summary>
public record PurchaseSyncResultDto(
    InvoiceEnvironment Environment,
    int Found,
    DateTime? StoredUpTo,
    DateTime? RetryAt,
    string? Error);
