/*
 * One order line's names, quantity, total and modifiers; the trailing ids default to Guid.Empty or
 * null when left out.
 */
namespace DraneTro.Contracts.OnlineOrdering;

public record PublicOnlineOrderLineDto(
    string Name,
    string VariantName,
    int Quantity,
    decimal LineTotal,
    IReadOnlyList<string> Modifiers,
    Guid OfferItemId = default,
    Guid? VariantId = null,
    IReadOnlyList<Guid>? ModifierIds = null);
