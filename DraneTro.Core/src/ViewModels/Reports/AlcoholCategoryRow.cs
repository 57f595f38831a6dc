using DraneTro.Contracts.Common;
using DraneTro.Contracts.Reports;

namespace DraneTro.Core.ViewModels.Reports;

/// <summary>One tax category's share of the alcohol sold in the period.</summary>
/// <param name="Fee">The year's statutory fee estimate for the category.</param>
public sealed record AlcoholCategoryRow(
    AlcoholCategory Category,
    int Quantity,
    decimal GrossValue,
    decimal ReturnedValue,
    decimal NetValue,
    decimal? VolumeLitres,
    decimal? PureAlcoholLitres,
    AlcoholPermitFee.Estimate Fee);
