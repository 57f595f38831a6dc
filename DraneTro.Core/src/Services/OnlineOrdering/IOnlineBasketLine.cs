namespace DraneTro.Core.Services.OnlineOrdering;

/// <summary>
/// One line of a guest's basket, as the checkout sends it.
/// </summary>
public interface IOnlineBasketLine
{
    Guid OfferItemId { get; }
    Guid? VariantId { get; }
    int Quantity { get; }
    IEnumerable<Guid> ModifierIds { get; }
}
