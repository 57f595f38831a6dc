using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Inventory;

/// <summary>Ingrediente de una receta al crear/editar.</summary>
public record RecipeLineRequest(
    [Required] Guid ProductId,
    decimal Quantity,
    [Required] Guid UnitId,
    decimal? WastePercent = null);
