using System;

namespace DraneTro.Contracts.Inventory;

/// <summary>
/// One stock intake, summarised for the intake list: when it arrived, who from, its optional
/// invoice reference, how many lines it carried, and the value it put in (and how much of that
/// value is still unconsumed).
/// </summary>
public record DeliverySummaryDto(
    Guid Id,
    DateTime ReceivedAt,
    Guid? SupplierId,
    string? SupplierName,
    string? DocumentNumber,
    int LineCount,
    decimal TotalValue,
    decimal RemainingValue);
