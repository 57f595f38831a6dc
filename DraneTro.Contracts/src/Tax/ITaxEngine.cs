/*
 * Declares one tax-calculation contract, Calculate over a request, a rule-set version and a
 * rounding policy, with the enums describing price basis, rates, rounding, discount scope and
 * failure codes.
 */
using System.Collections.Immutable;

namespace DraneTro.Contracts.Tax;

/// <summary>
/// The tax calculation itself.
/// </summary>
public interface ITaxEngine
{
    TaxResult Calculate(
        TaxRequest request,
        TaxRuleSetVersion rules,
        RoundingPolicy policy);
}

public enum PriceBasis
{
    Gross = 1,
    Net = 2
}

public enum VatRoundingLevel
{
    PerLine = 1,
    PerRateTotal = 2
}

public enum RateKind
{
    Standard = 1,
    Reduced = 2,
    Zero = 3,
    Exempt = 4,
    OutOfScope = 5
}

public enum RoundingMode
{
    /// <summary>
    /// In the usual sense, a tie such as 2.345 at two places becomes 2.35 under half-up but 2.34
    /// under half-even, which rounds ties to the even digit.
    /// </summary>
    HalfUp = 1,
    HalfEven = 2
}

public enum DiscountScope
{
    Document = 1,
    Lines = 2,
    Category = 3
}

/// <summary>
/// Why a tax calculation could not be made.
/// </summary>
public enum TaxIssueCode
{
    MissingCategory = 1,
    NoRuleForCategory = 2,
    RuleSetNotValidOnDate = 3,
    UnknownRate = 4,
    CurrencyUnknown = 5,
    NegativeLine = 6,
    DiscountExceedsBase = 7,
    QuantityInvalid = 8,
    DiscountInvalid = 9
}
