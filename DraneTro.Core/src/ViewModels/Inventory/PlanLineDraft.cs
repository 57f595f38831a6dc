/*
 * Mutable draft of one recipe line, defaulting to an offer item target with quantity 1.
 */
using DraneTro.Contracts.Inventory;

namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>Linha editável da receita em compilação (pedido, ainda não gravada).</summary>
public class PlanLineDraft
{
    public RecipeTargetType TargetType { get; set; } = RecipeTargetType.OfferItem;
    public Guid TargetId { get; set; }
    public string Name { get; set; } = string.Empty;
    public decimal Quantity { get; set; } = 1m;
    public string StoredName { get; set; } = string.Empty;
    public List<Guid> ComponentOfferItemIds { get; set; } = new();

    /// <summary>
    /// A new draft stays invalid until TargetId is set, since the id starts empty; quantity must
    /// also stay above zero.
    /// </summary>
    public bool IsValid => TargetId != Guid.Empty && Quantity > 0;
}
