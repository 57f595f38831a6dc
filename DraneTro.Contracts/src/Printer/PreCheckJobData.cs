/*
 * Positional records carry a pre-check receipt's order totals and lines, with each item nesting
 * its modifiers; tax and discount breakdowns, creator name and pager number are optional and
 * default to null, zero or false.
 */
namespace DraneTro.Contracts.Printer;

/// <summary>
/// Payload for printing a pre-check receipt.
/// </summary>
public record PreCheckJobData(
    string OrderNumber,
    string TableName,
    decimal Subtotal,
    decimal Tax,
    decimal Total,
    List<PreCheckJobItem> Items,
    string? CreatedByName = null,
    List<PreCheckTaxLine>? TaxLines = null,
    int? PagerNumber = null,
    decimal Discount = 0,
    List<PreCheckDiscountLine>? DiscountLines = null,
    bool BigOrderNumber = false);

public record PreCheckJobItem(
    string Name,
    int Quantity,
    decimal UnitPrice,
    decimal Total,
    List<PreCheckJobModifier> Modifiers);

/// <summary>
/// Price defaults to 0, so a modifier can be listed without a charge.
/// </summary>
public record PreCheckJobModifier(string Name, decimal Price = 0);

public record PreCheckTaxLine(string Label, decimal Amount);
public record PreCheckDiscountLine(string Label, decimal Amount);
