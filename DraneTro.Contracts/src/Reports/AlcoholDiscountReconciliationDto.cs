/*
 * Immutable per-category record pairing a declared value, a spread-by-value amount, a difference
 * and an affected order count.
 */
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Reports;

public record AlcoholDiscountReconciliationDto(AlcoholCategory Category, decimal DeclaredValue, decimal SpreadByValue, decimal Difference, int OrdersAffected);
