namespace DraneTro.Core.Services.Printing;

/// <summary>
/// What a guest pre-check needs, in the shape the cashier's print endpoint
/// already accepts - so the slip comes out of the same template whichever
/// printer it ends up on.
/// </summary>
public sealed record LocalPreCheck(
    string OrderNumber,
    string TableName,
    decimal Subtotal,
    decimal Tax,
    decimal Total,
    IReadOnlyList<LocalPreCheckItem> Items,
    IReadOnlyList<LocalPreCheckTaxLine> TaxLines,
    string CreatedByName,
    decimal Discount = 0m,
    bool BigOrderNumber = false,
    int? PagerNumber = null,
    LocalPreCheckLabels? Labels = null);

/// <summary>
/// The words on a guest check, resolved to the outlet's culture.
/// </summary>
public sealed record LocalPreCheckLabels(
    string? Title,
    string? NotFiscal,
    string? Order,
    string? Table,
    string? Pager,
    string? Subtotal,
    string? Tax,
    string? Discount,
    string? Total);
