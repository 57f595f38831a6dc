/*
 * Checks whether an invoice may be printed and queues invoice printouts as print jobs through the
 * injected printer service.
 */
using DraneTro.Api.Services;
using DraneTro.Contracts.Billing;
using DraneTro.Contracts.Printer;

namespace DraneTro.Core.Services.Printing;

public class InvoicePrinter
{
    private readonly PrinterService _printers;

    public InvoicePrinter(PrinterService printers) => _printers = printers;

    /// <summary>
    /// Local invoices always qualify; other invoices qualify only when the submission state is
    /// Accepted, so a null state returns false.
    /// </summary>
    public static bool IsPrintable(bool isLocal, KsefSubmissionState? state)
        => isLocal || state == KsefSubmissionState.Accepted;

    public Task<DraneTro.Api.Core.ApiResult<PrintJobDto>> PrintAsync(Guid invoiceId, Guid? orderId = null)
        => _printers.CreatePrintJobAsync(new CreatePrintJobRequest(
            PrintJobType.InvoicePrintout,
            orderId,
            null,
            null,
            null,
            null,
            null,
            invoiceId));
}
