/*
 * Immutable positional record that carries one order line, with its modifiers nested as
 * OrderItemModifierDto records and its optional component snapshots.
 */
using System;
using System.Collections.Generic;
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Order;

/// <summary>
/// Every parameter after Modifiers has a default, so callers may omit them; record equality
/// compares the Modifiers and Components lists by reference, not by content.
/// </summary>
public record OrderItemDto(
    Guid Id,
    Guid OfferItemId,
    string Name,
    decimal UnitPrice,
    Guid? TaxId,
    int Quantity,
    decimal TotalPrice,
    string? Station,
    string? Notes,
    OrderItemStatus Status,
    IReadOnlyList<OrderItemModifierDto> Modifiers,
    Guid? VariantId = null,
    string? VariantName = null,
    string? RejectionNote = null,
    DateTime? ReadyByTime = null,
    decimal? TaxRate = null,
    DateTime? DeliveredAt = null,
    bool IsModifierLine = false,
    Guid? CategoryId = null,
    Guid? SubcategoryId = null,
    decimal? PercentRate = null,
    IReadOnlyList<OrderItemComponentSnapshot>? Components = null,
    AlcoholCategory? AlcoholCategory = null,
    bool IsAgeRestricted = false,
    int? Course = null,
    int Position = 0);
