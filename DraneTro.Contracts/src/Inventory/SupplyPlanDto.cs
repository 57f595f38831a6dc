using System;
using System.Collections.Generic;

namespace DraneTro.Contracts.Inventory;

// =====================================================================
//  Supply plans — DTOs
//
//  A named aggregation of planned future sales, from which purchase
//  needs and an estimated cost are derived.
//    SupplyPlanLineDto
//    SupplyPlanSummaryDto
//    SupplyPlanResultDto
// =====================================================================

/// <summary>A plan line: a MENU or a PRODUCT (<see cref="RecipeTargetType"/>)
/// with a planned <see cref="Quantity"/>, plus the optional modifiers and
/// component offer items chosen for it.</summary>
public record SupplyPlanLineDto(
    Guid Id,
    RecipeTargetType TargetType,
    Guid TargetId,
    string TargetName,
    decimal Quantity,
    IReadOnlyList<Guid> ModifierIds,
    IReadOnlyList<Guid> ComponentOfferItemIds);

/// <summary>A saved plan header + its line count.
/// InvoicedDocumentId/InvoiceNumber link the plan to an emitted invoice;
/// both default to null.</summary>
public record SupplyPlanSummaryDto(
    Guid Id,
    string Name,
    DateOnly TargetFrom,
    DateOnly TargetTo,
    int LineCount,
    DateTime CreatedAt,
    Guid? InvoicedDocumentId = null,
    string? InvoiceNumber = null);

/// <summary>The plan's result: the per-ingredient requirements, the
/// estimated total (null when it can't be computed) and whether that
/// total is partial.</summary>
public record SupplyPlanResultDto(
    /// <summary>The per-ingredient requirements of the plan.</summary>
    IReadOnlyList<SupplyPlanRequirementDto> Requirements,
    decimal? EstimatedTotal,
    bool IsTotalPartial,
    /// <summary>The targets the plan covers that contribute no ingredient
    /// requirement.</summary>
    IReadOnlyList<string> TargetsWithoutIngredients);
