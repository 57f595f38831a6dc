/*
 * Groups purchase lines under one supplier and totals their estimated costs.
 */
using DraneTro.Contracts.Inventory;

namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>
/// Agrupa linhas de compra pelo fornecedor escolhido.
/// </summary>
public record SupplierGroup(
    Guid? SupplierId,
    string SupplierName,
    IReadOnlyList<SupplyPlanRequirementDto> Lines)
{
    /// <summary>
    /// Missing costs count as zero, so costs 5 and null give 5; the total is null only when no line
    /// has a cost.
    /// </summary>
    public decimal? EstimatedTotal =>
        Lines.Any(l => l.EstimatedCost is not null)
        ? Lines.Sum(l => l.EstimatedCost ?? 0)
        : null;

    public bool IsTotalPartial =>
        Lines.Any(l => l.ToBuy > 0 && l.EstimatedCost is null);
}
