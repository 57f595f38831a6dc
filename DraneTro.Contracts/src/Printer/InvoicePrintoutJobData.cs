/*
 * Immutable records holding an invoice printout's content as ready-to-print strings, with amounts
 * already formatted as text: notes, label/value pairs, seller and buyer blocks, item lines, totals
 * and an optional QR caption.
 */
namespace DraneTro.Contracts.Printer;

public record InvoicePrintoutJobData(
    string Title,
    string Number,
    IReadOnlyList<string> Notes,
    IReadOnlyList<InvoicePrintoutPair> Meta,
    InvoicePrintoutParty Seller,
    InvoicePrintoutParty Buyer,
    IReadOnlyList<InvoicePrintoutLine> Lines,
    IReadOnlyList<InvoicePrintoutPair> Totals,
    InvoicePrintoutPair GrandTotal,
    string QrCodeUrl,
    string? QrCaption,
    string Footer,
    string NotFiscal);

/// <summary>
/// One label/value pair type serves the meta rows, each totals row and the grand total.
/// </summary>
public record InvoicePrintoutPair(
    string Label,
    string Value);

public record InvoicePrintoutParty(
    string Heading,
    string Name,
    IReadOnlyList<string> Lines);

public record InvoicePrintoutLine(
    string Description,
    string Detail,
    string Amount);
