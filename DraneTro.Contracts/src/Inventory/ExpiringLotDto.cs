/*
 * Immutable record carrying one lot's product, remaining quantity, unit, expiry date and day count
 * until expiry.
 */
using System;

namespace DraneTro.Contracts.Inventory;

public record ExpiringLotDto(
    Guid LotId,
    Guid ProductId,
    string ProductName,
    string LotNumber,
    decimal RemainingQuantity,
    string UnitAbbreviation,
    DateOnly ExpiryDate,
    int DaysUntilExpiry
);
