using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Inventory;

/// <summary>
/// Crea o reemplaza la receta de un producto o presentación.
/// El frontend no manda costo unitario.
/// </summary>
public record UpsertRecipeRequest(
    [Required] RecipeTargetType TargetType,
    [Required] Guid TargetId,
    IReadOnlyList<RecipeLineRequest> Lines,
    bool IsActive = true,
    decimal? ManualCost = null,
    bool UseManualCost = false);
