using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Billing;

/// <summary>
/// REQUEST. The standalone issue request. It carries the buyer the invoice is issued to, the
/// authored line set, the PricesIncludeTax flag, the issuer's optional SaleDate, the caller's
/// idempotency key and the optional <c>SupplyPlanId</c> that ties this issue to a supply plan.
/// The HTTP layer wraps the result as <see cref="IssueStandaloneInvoiceResult"/>.
/// </summary>
public record IssueStandaloneInvoiceRequest(
    InvoiceBuyerDto Buyer,
    [property: MinLength(1)]
    IReadOnlyList<StandaloneInvoiceLineRequest> Lines,
    bool PricesIncludeTax,
    DateOnly? SaleDate,
    Guid IdempotencyKey,
    Guid? SupplyPlanId = null);
