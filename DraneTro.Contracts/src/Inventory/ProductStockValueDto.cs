/*
 * Immutable positional record holding one product's stock figures: quantity on hand, value,
 * low-stock flag, expiring-lot counts and oldest lot age.
 */
using System;

namespace DraneTro.Contracts.Inventory;

public record ProductStockValueDto(
    Guid ProductId,
    string ProductName,
    Guid CategoryId,
    string UnitAbbreviation,
    bool IsActive,
    decimal OnHand,
    decimal Value,
    decimal? MinStock,
    bool IsLow,
    int ExpiringLots,
    decimal ExpiringValue,
    int? OldestLotAgeDays);
