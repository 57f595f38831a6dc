/*
 * Immutable records carry stocktake data: a full stocktake with its product lines, and a lighter
 * summary that shares its header fields and counts.
 */
namespace DraneTro.Contracts.Inventory;

public record StocktakeLineDto(
    Guid Id,
    Guid ProductId,
    string ProductName,
    string Sku,
    string UnitAbbreviation,
    decimal Expected,
    decimal? Counted,
    decimal? ActualAtCompletion,
    decimal? Difference,
    decimal? CostImpact,
    bool IsCounted);

public record StocktakeDto(
    Guid Id,
    string Number,
    StocktakeStatus Status,
    DateTime StartedAt,
    DateTime? CompletedAt,
    string StartedByUserName,
    string? CompletedByUserName,
    string? Note,
    int LineCount,
    int CountedLineCount,
    decimal? TotalCostImpact,
    IReadOnlyList<StocktakeLineDto> Lines);

/// <summary>
/// Unlike StocktakeDto, this leaves out the completing user's name, the note and the lines.
/// </summary>
public record StocktakeSummaryDto(
    Guid Id,
    string Number,
    StocktakeStatus Status,
    DateTime StartedAt,
    DateTime? CompletedAt,
    string StartedByUserName,
    int LineCount,
    int CountedLineCount,
    decimal? TotalCostImpact);
