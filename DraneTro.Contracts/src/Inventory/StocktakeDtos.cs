/*
 * Request records for starting, counting and completing a stocktake; the count's quantity and unit
 * may both be null.
 */
using System;

namespace DraneTro.Contracts.Inventory;

public record StartStocktakeRequest(string? Note = null);
public record SetStocktakeCountRequest(decimal? Quantity, Guid? UnitId = null);
public record CompleteStocktakeRequest(string? Note = null);
