/*
 * Pairs an offer item identifier with an integer display order value.
 */
namespace DraneTro.Contracts.Catalog;

public record ReorderOfferItemRequest(Guid OfferItemId, int DisplayOrder);
