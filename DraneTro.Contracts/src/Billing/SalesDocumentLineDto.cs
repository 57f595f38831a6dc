namespace DraneTro.Contracts.Billing;

/// <summary>
/// ONE finalized, sealed sales-document line, used by both the order-bound
/// <see cref="SalesDocumentDto"/> and the standalone <see cref="IssueStandaloneInvoiceResult"/>:
/// its description, quantity, price, the line's rate, the AllocatedDiscount, and its sealed
/// Net/Tax/Gross, plus the source-order provenance (<c>SourceOrderId</c>).
///
/// <paramref name="CorrectsLineNo"/> is the corrected line's number on credit-note lines and
/// null otherwise. <paramref name="Source"/> tells where the line came from (OrderItem by
/// default), <paramref name="SourceId"/> identifies that source when it is not an order item,
/// and <paramref name="Unit"/> is the optional unit-of-measure label. Pure data, no behavior.
/// </summary>
public record SalesDocumentLineDto(
    int LineNo,
    string Description,
    decimal Quantity,
    decimal UnitPrice,
    decimal RatePercent,
    decimal AllocatedDiscount,
    decimal Net,
    decimal Tax,
    decimal Gross,
    Guid? SourceOrderId,
    int? CorrectsLineNo = null,
    SalesLineSource Source = SalesLineSource.OrderItem,
    Guid? SourceId = null,
    string? Unit = null);
