using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Reports;

/// <summary>One alcohol-draw accumulator row of an order line as the report sees it.</summary>
public record AlcoholDrawPartDto(
    AlcoholCategory? Category, decimal? VolumeMl, decimal? Percent);
