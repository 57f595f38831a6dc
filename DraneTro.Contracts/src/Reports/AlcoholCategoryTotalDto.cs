/*
 * Immutable per-category alcohol totals; the litre figures are nullable and may be absent.
 */
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Reports;

public record AlcoholCategoryTotalDto(AlcoholCategory Category, int Quantity, decimal GrossValue, decimal ReturnedValue, decimal NetValue, decimal? VolumeLitres, decimal? PureAlcoholLitres);
