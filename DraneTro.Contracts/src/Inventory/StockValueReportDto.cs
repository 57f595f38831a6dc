/*
 * Bundles per-product stock rows with one timestamp and expiry window.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Contracts.Inventory;

public record StockValueReportDto(
    DateTime AsOf,
    int ExpiryWindowDays,
    IReadOnlyList<ProductStockValueDto> Products);
