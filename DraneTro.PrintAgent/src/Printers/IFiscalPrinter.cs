/*
 * Declares the cancellable asynchronous print operations that a fiscal printer implementation must
 * provide, each returning a PrintResult; only receipts and pre-checks also take a footer.
 */
using System.Threading;
using System.Threading.Tasks;
using DraneTro.PrintAgent.Models;

namespace DraneTro.PrintAgent.Printers;

public interface IFiscalPrinter
{
    Task<PrintResult> PrintFiscalReceiptAsync(FiscalReceiptData receipt, OrgPrintProfile orgProfile, PrintFooter footer, CancellationToken ct);
    Task<PrintResult> PrintDailyReportAsync(FiscalDailyReportData report, OrgPrintProfile orgProfile, CancellationToken ct);
    Task<PrintResult> PrintReturnProtocolAsync(ReturnProtocolData protocol, OrgPrintProfile orgProfile, CancellationToken ct);
    Task<PrintResult> PrintPreCheckAsync(PreCheckData preCheck, OrgPrintProfile orgProfile, PrintFooter footer, CancellationToken ct);
    /// <summary>
    /// Unlike the other operations, this one takes no organisation profile.
    /// </summary>
    Task<PrintResult> TestConnectionAsync(TestPrintData info, CancellationToken ct);
}
