/*
 * Immutable records that carry recipe data: a recipe holds its lines with quantity, waste and
 * availability, plus optional cost figures, and an availability check sends target lines with
 * quantities.
 */
namespace DraneTro.Contracts.Inventory;

/// <summary>
/// The trailing cost fields default to null and false, so a line can be built without any cost
/// data.
/// </summary>
public record RecipeLineDto(
    Guid Id,
    Guid ProductId,
    string ProductName,
    decimal Quantity,
    Guid UnitId,
    string UnitAbbreviation,
    decimal? WastePercent,
    decimal EffectiveQuantity,
    bool IsAvailable,
    decimal? LineCost = null,
    decimal? UnitCost = null,
    bool IsCostEstimated = false);

public record RecipeDto(
    Guid Id,
    RecipeTargetType TargetType,
    Guid TargetId,
    bool IsActive,
    bool IsAvailable,
    IReadOnlyList<RecipeLineDto> Lines,
    decimal? PlateCost = null,
    decimal? ManualCost = null,
    PlateCostSource CostSource = PlateCostSource.None,
    bool IsCostEstimated = false,
    bool UseManualCost = false);

/// <summary>
/// Both id lists may be left out and then default to null.
/// </summary>
public record AvailabilityCheckLine(
    RecipeTargetType TargetType,
    Guid TargetId,
    decimal Quantity,
    IReadOnlyList<Guid>? ModifierIds = null,
    IReadOnlyList<Guid>? ComponentOfferItemIds = null);

public record AvailabilityCheckRequest(
    IReadOnlyList<AvailabilityCheckLine> Lines);
