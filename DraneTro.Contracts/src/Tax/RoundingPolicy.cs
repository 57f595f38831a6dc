/*
 * Immutable record pairing a policy id with rounding mode and VAT rounding level.
 */
namespace DraneTro.Contracts.Tax;

/// <summary>
/// IntermediateScale defaults to 6 when the caller omits it.
/// </summary>
public sealed record RoundingPolicy(
    string Id,
    RoundingMode Mode,
    VatRoundingLevel Level,
    int IntermediateScale = 6);
