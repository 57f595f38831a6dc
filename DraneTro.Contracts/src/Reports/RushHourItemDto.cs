/*
 * Immutable report row carrying an offer item's identity, name, integer quantity and decimal
 * revenue.
 */
namespace DraneTro.Contracts.Reports;

public record RushHourItemDto(
    Guid OfferItemId,
    string Name,
    int Quantity,
    decimal Revenue);
