/*
 * Request pairing a list of offer item IDs with one organization ID.
 */
namespace DraneTro.Contracts.Catalog;

public record OfferItemOrderInfoRequest(List<Guid> OfferItemIds, Guid OrganizationId);
