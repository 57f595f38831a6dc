/*
 * Immutable records for a stock shortfall: required, available and deficit amounts, optional order
 * links and resolution state, plus a request with an optional note.
 */
using System;

namespace DraneTro.Contracts.Inventory;

public record StockShortfallDto(
    Guid Id,
    Guid ProductId,
    string ProductName,
    decimal Required,
    decimal Available,
    decimal Deficit,
    string UnitAbbreviation,
    Guid? OrderId,
    Guid? OrderItemId,
    DateTime OccurredAt,
    bool IsResolved,
    DateTime? ResolvedAt,
    string? ResolutionNote = null
);

public record ResolveShortfallRequest(string? Note = null);
