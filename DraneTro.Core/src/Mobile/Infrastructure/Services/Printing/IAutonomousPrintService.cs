using DraneTro.Contracts.Printer;
using DraneTro.Core.Services.Printing;
using DraneTro.PrintAgent.Models;
using System.Threading;
using System.Threading.Tasks;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// Prints kitchen tickets and pre-checks straight from THIS device to the printers
/// resolved from the target cache that <see cref="IPrintTargetSeeder"/> seeds.
/// </summary>
public interface IAutonomousPrintService : ILocalPrintService
{
    /// <summary>True for the documents this path prints directly (kitchen + pre-check).</summary>
    bool Handles(LocallyPrintedDocuments document);

    /// <summary>
    /// Routes each line to <c>PrintersMapping[line.PrinterProfile]</c> from the cached target
    /// snapshot.
    /// </summary>
    Task<AutonomousPrintOutcome> PrintKitchenTicketsAsync(
        KitchenOrderData order,
        CancellationToken ct = default);

    /// <summary>
    /// Prints a customer pre-check through the station's cached receipt printer, or every
    /// receipt printer with <paramref name="orgProfile"/>'s <c>PreCheckAllPrinters</c> flag.
    /// </summary>
    Task<AutonomousPrintOutcome> PrintPreCheckAsync(
        PreCheckData preCheck,
        OrgPrintProfile orgProfile,
        PrintFooter footer,
        CancellationToken ct = default);
}
