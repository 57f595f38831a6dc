/*
 * Report record for a date range: stocktake count plus per-product variance rows.
 */
namespace DraneTro.Contracts.Inventory;

public record VarianceReportDto(
    DateTime From,
    DateTime To,
    int Stocktakes,
    IReadOnlyList<ProductVarianceDto> Products);
