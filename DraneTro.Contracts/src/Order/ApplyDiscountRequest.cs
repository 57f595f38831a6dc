/*
 * Request body carrying a single decimal discount, with no range or sign check declared.
 */
namespace DraneTro.Contracts.Order;

public record ApplyDiscountRequest(decimal Discount);
