using DraneTro.Contracts.Printer;

namespace DraneTro.Contracts.Order;

/// <summary>Payload for the receipt payment action.</summary>
/// <param name="LocallyPrinted">
/// Documents the POS has already printed on its own printer.
/// Defaults to <see cref="LocallyPrintedDocuments.None"/>.
/// </param>
/// <param name="FiscalNumber">
/// Fiscal number the POS already printed on its local copy; null when there is none.
/// </param>
public record ProcessReceiptPaymentRequest(
    PaymentMethod PaymentMethod,
    string CustomerNip = null,
    LocallyPrintedDocuments LocallyPrinted = LocallyPrintedDocuments.None,
    string FiscalNumber = null
);
