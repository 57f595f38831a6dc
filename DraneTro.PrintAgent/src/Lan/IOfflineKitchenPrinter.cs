using DraneTro.PrintAgent.Models;

namespace DraneTro.PrintAgent.Lan;

/// <summary>The agent's offline kitchen print path.</summary>
public interface IOfflineKitchenPrinter
{
    /// <summary>
    /// orderKey identifies the order the tickets belong to.
    /// </summary>
    Task<OfflineKitchenPrintResult> PrintOfflineKitchenAsync(
        string orderKey, IReadOnlyList<KitchenOrderData> tickets, CancellationToken ct);
}
