using System.Collections.Generic;

namespace DraneTro.Contracts.Reports;

/// <param name="CatalogUnavailable">
/// The catalog could not be read at all — on a register where categories exist but no product
/// has one, the two would otherwise look identical.
/// </param>
/// <param name="RefundAnomalies">
/// A return line whose receipt references do not resolve to a stornó or a return receipt.
/// Reported, never netted — the line stays in the totals. See
/// <see cref="AlcoholRefundAnomalyDto"/>.
/// </param>
public record AlcoholSalesReportDto(
    IReadOnlyList<AlcoholCategoryTotalDto> Categories,
    IReadOnlyList<AlcoholSalesItemDto> Items,
    IReadOnlyList<AlcoholUnmarkedItemDto> Unmarked,
    int LinesFromCatalog,
    bool StockUnavailable,
    IReadOnlyList<AlcoholOutdatedItemDto> Outdated,
    int LinesCorrected,
    bool CatalogUnavailable = false,
    IReadOnlyList<AlcoholRefundAnomalyDto> RefundAnomalies = null,
    IReadOnlyList<AlcoholChannelTotalDto> Channels = null,
    AlcoholReportPeriodDto Period = null,
    IReadOnlyList<AlcoholDiscountReconciliationDto> DiscountReconciliation = null);
