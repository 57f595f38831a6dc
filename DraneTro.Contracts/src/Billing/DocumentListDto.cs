/*
 * Declares the records used to filter and page sales document lists, to summarize each listed
 * document, and to describe orders that can still be invoiced.
 */
using DraneTro.Contracts.Order;


namespace DraneTro.Contracts.Billing;

/// <summary>
/// Every criterion is optional; paging defaults to the first page of 50 rows, and NeedsAttention
/// stays false unless it is set.
/// </summary>
public record SalesDocumentListFilter(
    DateOnly? From = null,
    DateOnly? To = null,
    string? Search = null,
    SalesDocumentKind? Kind = null,
    Guid? OrderId = null,
    int Page = 1,
    int PageSize = 50,
    bool NeedsAttention = false,
    Guid? CorrectsDocumentId = null);

/// <summary>
/// The Ksef fields are nullable, and the two trailing flags default to false when omitted.
/// </summary>
public record SalesDocumentSummaryDto(
    Guid Id,
    SalesDocumentKind Kind,
    InvoiceEnvironment Environment,
    string Number,
    DateOnly IssueDate,
    string BuyerName,
    string BuyerTaxId,
    decimal GrossTotal,
    string Currency,
    Guid? CorrectsDocumentId,
    KsefSubmissionState? KsefState,
    KsefHoldReason? KsefHoldReason,
    string? KsefNumber,
    bool RefundedAwaitingCorrection = false,
    bool IsLocal = false);

/// <summary>
/// Zamówienie, do którego można wystawić fakturę / paragon PRO.
/// </summary>
public record InvoiceableOrderDto(
    Guid OrderId,
    int OrderNumber,
    DateTime PaidAt,
    decimal Total,
    OrderType Type,
    string? TableName,
    string? CheckName,
    string? CustomerNip,
    bool IsFiscalPrinted);
