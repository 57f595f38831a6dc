namespace DraneTro.Contracts.Billing;

/// <summary>
/// The party issuing the sales document (the "from" side): who sold, at what tax identity and
/// address. Shared by the order-bound <see cref="SalesDocumentDto"/> and the standalone
/// <see cref="IssueStandaloneInvoiceResult"/>.
/// </summary>
public record SellerDto(
    string Name,
    string? TaxId,
    string CountryCode,
    string? Address);
