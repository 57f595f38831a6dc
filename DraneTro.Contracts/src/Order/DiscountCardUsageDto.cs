/*
 * Pairs a total amount with the identifiers of the orders it covers.
 */
namespace DraneTro.Contracts.Order;

public record DiscountCardUsageDto(
    decimal TotalAmount,
    IReadOnlyList<Guid> OrderIds);
