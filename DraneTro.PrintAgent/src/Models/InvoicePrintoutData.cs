/*
 * Holds an invoice as display-ready text for printing: header identifiers, seller and buyer
 * blocks, item lines, totals and notes, plus an optional QR link, caption and footer. Every amount
 * is a preformatted string, so nothing here calculates or rounds values.
 */
namespace DraneTro.PrintAgent.Models;

public class InvoicePrintoutData
{
    public string Title { get; set; } = string.Empty;
    public string Number { get; set; } = string.Empty;
    public List<InvoicePrintoutPair> Meta { get; set; } = new();

    public InvoicePrintoutParty Seller { get; set; } = new();
    public InvoicePrintoutParty Buyer { get; set; } = new();

    public List<InvoicePrintoutLine> Lines { get; set; } = new();
    public List<InvoicePrintoutPair> Totals { get; set; } = new();
    /// <summary>
    /// Kept apart from Totals, which holds the remaining label/value rows.
    /// </summary>
    public InvoicePrintoutPair GrandTotal { get; set; } = new();

    public List<string> Notes { get; set; } = new();
    public string NotFiscal { get; set; } = string.Empty;

    public string? QrCodeUrl { get; set; }
    public string? QrCaption { get; set; }
    public string? Footer { get; set; }
}

public class InvoicePrintoutPair
{
    public string Label { get; set; } = string.Empty;
    public string Value { get; set; } = string.Empty;
}

public class InvoicePrintoutParty
{
    public string Heading { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public List<string> Lines { get; set; } = new();
}

/// <summary>
/// One item row; Detail and Amount are plain text, so quantities and prices arrive already
/// formatted.
/// </summary>
public class InvoicePrintoutLine
{
    public string Description { get; set; } = string.Empty;
    public string Detail { get; set; } = string.Empty;
    public string Amount { get; set; } = string.Empty;
}
