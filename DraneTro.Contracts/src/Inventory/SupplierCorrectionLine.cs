/*
 * Names one lot by id, a return quantity and an optional new unit price.
 */
using System;

namespace DraneTro.Contracts.Inventory;

public record SupplierCorrectionLine(Guid LotId, decimal ReturnQuantity, decimal? NewUnitPrice);
