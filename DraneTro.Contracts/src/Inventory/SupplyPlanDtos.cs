/*
 * Request and result records for supply planning: each line names a recipe target and a quantity,
 * an upsert adds a name, a date range and notes, a preview carries only lines, and each
 * requirement reports per product the required, on-hand, minimum, to-buy and cost figures.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Inventory;

/// <summary>
/// ModifierIds and ComponentOfferItemIds default to null, so callers may leave them out.
/// </summary>
public record SupplyPlanLineRequest(
    RecipeTargetType TargetType,
    [Required] Guid TargetId,
    string TargetName,
    decimal Quantity,
    IReadOnlyList<Guid>? ModifierIds = null,
    IReadOnlyList<Guid>? ComponentOfferItemIds = null);

public record UpsertSupplyPlanRequest(
    [Required] string Name,
    DateOnly TargetFrom,
    DateOnly TargetTo,
    string? Notes,
    IReadOnlyList<SupplyPlanLineRequest> Lines,
    bool RespectMinStock = false);

public record SupplyPlanPreviewRequest(
    IReadOnlyList<SupplyPlanLineRequest> Lines,
    bool RespectMinStock = false);

public record SupplyPlanRequirementDto(
    Guid ProductId,
    string? ProductName,
    string? Sku,
    string? UnitAbbreviation,
    decimal Required,
    decimal OnHand,
    decimal? MinStock,
    decimal ToBuy,
    decimal? EstimatedUnitCost,
    decimal? EstimatedCost,
    bool IsCostEstimated,
    Guid? DefaultSupplierId,
    string? DefaultSupplierName);
