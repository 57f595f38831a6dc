using System.Text.Json.Serialization;

namespace DraneTro.Contracts.Billing;

/// <summary>Stan wysyłki e-mail dla dokumentu (null jeśli nigdy nie kolejkowano).</summary>
public record InvoiceEmailDto(
    string To,
    InvoiceEmailState State,
    DateTime QueuedAt,
    DateTime? SentAt,
    int Attempts,
    string? LastError);

/// <summary>Body POST .../send-email — adres docelowy.</summary>
public record EmailInvoiceRequest([property: JsonRequired] string To);

/// <summary>System → outbox: kolejkuj wysyłkę e-mail z PDF w załączniku.</summary>
public record SendInvoiceEmailRequest(
    Guid OrganizationId,
    string To,
    string SellerName,
    string DocumentNumber,
    SalesDocumentKind Kind,
    string FileName,
    string PdfBase64);
