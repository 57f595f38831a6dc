/*
 * Declares immutable records passed into and out of a tax calculation: priced lines and discounts
 * as input, and per-line figures, per-rate totals and issues as output.
 */
#nullable enable

using System.Collections.Generic;

namespace DraneTro.Contracts.Tax;

/// <summary>
/// ParentLineId may be null, and AllocationWeight defaults to null when the caller omits it.
/// </summary>
public sealed record TaxLine(
    string LineId,
    string? ParentLineId,
    string CategoryCode,
    decimal Quantity,
    decimal UnitAmount,
    decimal? AllocationWeight = null);

/// <summary>
/// LineIds, CategoryCode, Percent and Amount are each nullable.
/// </summary>
public sealed record DiscountApplication(
    string DiscountId,
    DiscountScope Scope,
    IReadOnlyList<string>? LineIds,
    string? CategoryCode,
    decimal? Percent,
    decimal? Amount);

public sealed record LineResult(
    string LineId,
    string RateCode,
    decimal RatePercent,
    RateKind Kind,
    decimal LineAmount,
    decimal AllocatedDiscount,
    decimal Net,
    decimal Tax,
    decimal Gross,
    string? ExemptionReasonCode);

public sealed record RateTotal(
    string RateCode,
    decimal RatePercent,
    RateKind Kind,
    decimal Net,
    decimal Tax,
    decimal Gross);

public sealed record TaxIssue(
    TaxIssueCode Code,
    string? LineId,
    string Message);
