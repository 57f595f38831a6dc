namespace DraneTro.Contracts.Inventory;

/// <summary>Per-product usage + waste breakdowns for a date range.</summary>
public record UsageReportDto(
    DateTime From,
    DateTime To,
    IReadOnlyList<ProductUsageDto> Products,
    IReadOnlyList<WasteByReasonDto> WasteByReason,
    IReadOnlyList<WasteByUserDto> WasteByUser);
