namespace DraneTro.PrintAgent.Printers;

/// <summary>
/// Implementations print non-fiscal work for one station; failures are reported through PrintResult
/// rather than thrown.
/// </summary>
public interface IKitchenPrinter
{
    string StationName { get; }
    /// <param name="ct">
    /// Cancelled by the dispatcher when the agent is stopping.
    /// </param>
    Task<PrintResult> PrintKitchenOrderAsync(Models.KitchenOrderData order, Models.OrgPrintProfile orgProfile, CancellationToken ct);
    Task<PrintResult> PrintPreCheckAsync(Models.PreCheckData preCheck, Models.OrgPrintProfile orgProfile, Models.PrintFooter footer, CancellationToken ct);
    /// <summary>
    /// The invoice method has a default body, so a printer without QR support only needs to
    /// implement the three above.
    /// </summary>
    Task<PrintResult> TestConnectionAsync(Models.TestPrintData info, CancellationToken ct);

    /// <summary>
    /// Prints an invoice with a QR code. The default implementation refuses.
    /// </summary>
    Task<PrintResult> PrintInvoiceAsync(Models.InvoicePrintoutData invoice, CancellationToken ct)
        => Task.FromResult(PrintResult.Fail($"Printer '{StationName}' can't print invoices with a QR code."));
}
