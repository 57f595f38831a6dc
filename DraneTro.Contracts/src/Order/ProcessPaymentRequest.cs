/*
 * Payment request whose NIP and fiscal number default to null and whose LocallyPrinted flag
 * defaults to None.
 */
using DraneTro.Contracts.Printer;

namespace DraneTro.Contracts.Order;

public record ProcessPaymentRequest(
    PaymentMethod PaymentMethod,
    string? CustomerNip = null,
    LocallyPrintedDocuments LocallyPrinted = LocallyPrintedDocuments.None,
    string? FiscalNumber = null);
