/*
 * Discount-card condition pairing a percent with nullable category and subcategory ids.
 */
namespace DraneTro.Contracts.Order;

public record DiscountCardConditionDto(
    Guid Id,
    Guid? CategoryId,
    Guid? SubcategoryId,
    decimal DiscountPercent
);
