/*
 * Immutable record holding an offer item, optional variant, display names and price.
 */
namespace DraneTro.Core.ViewModels.Delivery;

/// <summary>
/// Record equality compares all five values, so identical choices are equal.
/// </summary>
public sealed record CatalogChoice(Guid OfferItemId, Guid? VariantId, string ItemName,
    string? VariantName, decimal Price);
