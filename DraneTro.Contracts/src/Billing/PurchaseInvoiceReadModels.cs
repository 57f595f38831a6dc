/*
 * Declares immutable record types for read-only purchase invoice views: one summary per invoice
 * with seller, amounts, status and an optional receipt batch, and one record per invoice line.
 */
namespace DraneTro.Contracts.Billing;

// ── Purchase invoice read models ──────────────────────────────────────────────
//
// Lightweight DTOs for read-only purchase invoice views.

public record PurchaseInvoiceSummaryDto(
    Guid Id,
    InvoiceEnvironment Environment,
    string KsefNumber,
    string InvoiceNumber,
    DateOnly IssueDate,
    DateTime StoredAt,
    string SellerNip,
    string SellerName,
    decimal Net,
    decimal Vat,
    decimal Gross,
    string Currency,
    string InvoiceType,
    PurchaseInvoiceStatus Status,
    Guid? ReceiptBatchId,
    bool IsDownloaded);

/// <summary>
/// Only LineNo, Name and IsStateBefore are required; every other field is nullable, so a line may
/// leave them out.
/// </summary>
public record PurchaseInvoiceLineDto(
    int LineNo,
    string Name,
    string? Code,
    string? Gtin,
    string? Unit,
    decimal? Quantity,
    decimal? UnitNetPrice,
    decimal? NetAmount,
    decimal? GrossAmount,
    string? VatRate,
    bool IsStateBefore);
