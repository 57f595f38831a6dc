namespace DraneTro.Contracts.Billing;

/// <summary>
/// One tax-rate breakdown of a sealed sales document (order-bound or standalone): its own rate's
/// Net/Tax/Gross sums. Shared so both <see cref="SalesDocumentDto"/> and
/// <see cref="IssueStandaloneInvoiceResult"/> use it without cross-type dependency.
/// </summary>
public record SalesDocumentTaxTotalDto(
    decimal RatePercent,
    decimal Net,
    decimal Tax,
    decimal Gross);
