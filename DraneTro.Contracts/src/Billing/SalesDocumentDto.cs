/*
 * An immutable positional record that carries a sales document's header, seller, buyer, lines,
 * per-rate tax totals and net, tax and gross sums as one value. Callers that omit the trailing
 * parameters get no KSeF submission, no emails, inventory effect NotApplicable and a non-local
 * document.
 */
namespace DraneTro.Contracts.Billing;

/// <summary>
/// Record equality compares the list members by reference, so two instances with equal but separate
/// line lists are not equal.
/// </summary>
public record SalesDocumentDto(
    Guid Id,
    SalesDocumentKind Kind,
    SalesDocumentStatus Status,
    InvoiceEnvironment Environment,
    string Number,
    DateOnly IssueDate,
    DateOnly SaleDate,
    string Currency,
    bool PricesIncludeTax,
    SellerDto Seller,
    InvoiceBuyerDto Buyer,
    IReadOnlyList<SalesDocumentLineDto> Lines,
    IReadOnlyList<SalesDocumentTaxTotalDto> TaxTotals,
    decimal NetTotal,
    decimal TaxTotal,
    decimal GrossTotal,
    string DerivationId,
    string RoundingPolicyId,
    Guid? CorrectsDocumentId,
    IReadOnlyList<Guid> OrderIds,
    DateTime IssuedAt,
    KsefSubmissionDto? Ksef = null,
    IReadOnlyList<InvoiceEmailDto>? Emails = null,
    InventoryEffectState InventoryEffect = InventoryEffectState.NotApplicable,
    string? InventoryEffectError = null,
    Guid? SupplyPlanId = null,
    bool IsLocal = false);
