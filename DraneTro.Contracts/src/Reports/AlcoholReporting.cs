using System.Text.Json;
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Reports;

/// <summary>One permit/license held by the business.</summary>
public sealed record AlcoholPermit(AlcoholCategory Category, string Number, DateOnly? ValidFrom, DateOnly? ValidTo,
    AlcoholPermitScope Scope = AlcoholPermitScope.Unspecified)
{
    /// <summary>Days of the year this permit is valid (full year unless valid-from/to narrow it).</summary>
    public int DaysValidIn(int year)
    {
        var start = new DateOnly(year, 1, 1);
        var end = new DateOnly(year, 12, 31);
        // A missing or earlier start clamps to 1 January and a missing or later end clamps to 31
        // December, so an open-ended permit covers the whole year.
        var from = ValidFrom is { } f && f > start ? f : start;
        var to = ValidTo is { } t && t < end ? t : end;
        // Both ends are inclusive, so a permit valid 1 March to 31 March counts 31 days; a range
        // that ends before the year starts or begins after it ends gives 0.
        return to < from ? 0 : to.DayNumber - from.DayNumber + 1;
    }

    /// <summary>
    /// A permit starting on 1 January does not count as starting during the year; a missing start
    /// never does.
    /// </summary>
    public bool StartsDuring(int year) => ValidFrom is { } f && f.Year == year && f > new DateOnly(year, 1, 1);
}

/// <summary>The business's declaration facts: holder name, point-of-sale address, authority and the permits held.</summary>
public sealed record AlcoholDeclarationProfile(
    string? HolderName,
    string? PointOfSaleAddress,
    string? Authority,
    IReadOnlyList<AlcoholPermit> Permits,
    bool SinglePointOfSale = false)
{
    public static readonly AlcoholDeclarationProfile Empty = new(null, null, null, Array.Empty<AlcoholPermit>());

    /// <summary>
    /// Only permits with at least one valid day in the year are kept.
    /// </summary>
    public IReadOnlyList<AlcoholPermit> PermitsIn(AlcoholCategory category, int year)
        => Permits.Where(p => p.Category == category && p.DaysValidIn(year) > 0).ToList();

    public IReadOnlyList<AlcoholPermit> PermitsOf(AlcoholCategory category) => Permits.Where(p => p.Category == category).ToList();

    /// <summary>
    /// Enums are written as names and null properties are left out, so saved text depends on these
    /// settings.
    /// </summary>
    static readonly JsonSerializerOptions Json = new() { PropertyNamingPolicy = JsonNamingPolicy.CamelCase, DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull, Converters = { new System.Text.Json.Serialization.JsonStringEnumConverter() } };

    public string ToJson() => JsonSerializer.Serialize(this, Json);

    /// <summary>Returns null when the text is empty or not a valid profile.</summary>
    public static AlcoholDeclarationProfile? FromJson(string? json)
    {
        if (string.IsNullOrWhiteSpace(json)) return null;
        try
        {
            var p = JsonSerializer.Deserialize<AlcoholDeclarationProfile>(json, Json);
            // A JSON document without permits deserializes with a null list, so it is replaced by
            // an empty one to keep Permits non-null for callers.
            return p is null ? null : p with { Permits = p.Permits ?? Array.Empty<AlcoholPermit>() };
        }
        catch (JsonException) { return null; }
    }
}

/// <summary>One owed line of the declaration: a category's total against one permit.</summary>
public sealed record AlcoholFeeLine(
    AlcoholCategory Category,
    AlcoholPermit Permit,
    decimal SalesValue,
    AlcoholFeeStatus Status,
    AlcoholPermitFee.Estimate Estimate,
    int DaysValid, int DaysInYear,
    decimal Fee,
    IReadOnlyList<decimal> Installments,
    decimal? AmendedFee = default,
    decimal? LateFilingSurcharge = default,
    IReadOnlyList<AlcoholPermit>? Candidates = null,
    bool SoldOutsidePermit = false)
{
    /// <summary>A permit that ran only part of the year.</summary>
    public bool IsProportional => Status == AlcoholFeeStatus.Payable && DaysValid < DaysInYear;
}
