/*
 * Describes one discount rule: an optional category or subcategory with its percentage.
 */
namespace DraneTro.Contracts.Order;

public record CreateDiscountCardConditionRequest(
    Guid? CategoryId,
    Guid? SubcategoryId,
    decimal DiscountPercent);
