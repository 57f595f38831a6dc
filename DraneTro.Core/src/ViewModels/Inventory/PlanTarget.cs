using DraneTro.Contracts.Inventory;

namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>
/// Candidato de referencia na barra de pesquisa do planeamento: oferta ou bundle do catálogo.
/// </summary>
public record PlanTarget(
    RecipeTargetType TargetType,
    Guid TargetId,
    string Name,
    IReadOnlyList<Guid> ComponentOfferItemIds);
