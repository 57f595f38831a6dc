/*
 * Positional records carry a floor plan with its tables and decor items, plus the request body
 * used to create a plan.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.TMS;

public record FloorPlanDto(Guid Id, string Name, int SortOrder, List<FloorTableDto> Tables, List<FloorDecorDto> Decors);

/// <summary>
/// A caller that omits W, H or Angle gets zero for each.
/// </summary>
public record FloorTableDto(Guid Id, Guid FloorPlanId, string Name, int Guests, string Shape,
    double X, double Y, double W = 0, double H = 0, double Angle = 0);
public record FloorDecorDto(Guid Id, Guid FloorPlanId, string Kind, double X, double Y, double W, double H, double Angle);

/// <summary>
/// Data-annotation validation rejects a missing Name, while SortOrder falls back to zero.
/// </summary>
public record CreateFloorPlanRequest([Required] string Name, int SortOrder = 0);
