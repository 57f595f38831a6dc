using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using DraneTro.Contracts.Printer;

namespace DraneTro.Contracts.Reports;

/// <summary>
/// Whether the establishment may sell alcohol at all.
/// </summary>
public enum AlcoholPermitScope
{
    /// <summary>The DraneTro domain has not been authorised to sell alcohol.</summary>
    Unspecified = 0,

    /// <summary>On-premises consumption only.</summary>
    OnPremises = 1,

    /// <summary>Off-premises sale and consumption.</summary>
    OffPremises = 2,
}

/// <summary>Where a line's alcohol category came from.</summary>
public enum AlcoholCategorySource
{
    /// <summary>Taken from an immutable order-line snapshot.</summary>
    Snapshot = 2,

    /// <summary>Derived from the current product catalogue.</summary>
    Catalog = 3,

    /// <summary>A persisted operator category assignment.</summary>
    Corrected = 4,
}

/// <summary>
/// Why an alcohol declaration cannot be finalised.
/// </summary>
public enum AlcoholDeclarationBlock
{
    /// <summary>The catalogue is unavailable for this period.</summary>
    CatalogUnavailable = 0,

    /// <summary>Unmarked lines have not been reviewed.</summary>
    UnmarkedNotReviewed = 1,

    /// <summary>Alcohol was sold from an unmarked line without a permit covering it.</summary>
    SoldWithoutPermit = 2,

    /// <summary>No order in the period attests eating or drinking on site.</summary>
    PointOfSaleNotConfirmed = 3,

    /// <summary>A sale cannot be attributed to one permit.</summary>
    PermitAttributionUnresolved = 4,

    /// <summary>The domain time zone is not a recognised IANA identifier.</summary>
    TimeZoneUnknown = 5,

    /// <summary>The establishment profile is unavailable.</summary>
    ProfileUnavailable = 6,

    /// <summary>Refunds have not been reviewed.</summary>
    RefundsNotReviewed = 7,

    /// <summary>Not a calendar year.</summary>
    NotACalendarYear = 8,

    /// <summary>The point of sale has not been attested.</summary>
    PointOfSaleNotAttested = 9,

    /// <summary>The return policy has not been confirmed.</summary>
    ReturnPolicyNotConfirmed = 10,
}

/// <summary>Lifecycle of an immutable alcohol declaration version.</summary>
public enum AlcoholDeclarationStatus
{
    /// <summary>Recalculable and acknowledgeable.</summary>
    Draft = 1,

    /// <summary>Frozen against the source calculation; only filing remains open.</summary>
    Final = 2,

    /// <summary>Marked as entered into the State system.</summary>
    Filed = 3,

    /// <summary>Replaced by a later version of the same period.</summary>
    Superseded = 4,
}

/// <summary>
/// Fee status of a period in an annual alcohol declaration.
/// </summary>
public enum AlcoholFeeStatus
{
    /// <summary>
    /// Zero is Payable, so a period with no status set reads as fee due.
    /// </summary>
    Payable = 0,
    NoPermit = 1,
    /// <summary>
    /// Matches AlcoholDeclarationBlock.SoldWithoutPermit, which blocks finalising.
    /// </summary>
    SoldWithoutPermit = 2,
    /// <summary>
    /// Expired and NewInFeeYear describe a permit period that is not whole within the fee year.
    /// </summary>
    Expired = 3,

    /// <summary>Opened or expiring within the fee year.</summary>
    NewInFeeYear = 4,

    /// <summary>A sale cannot be attributed to one permit.</summary>
    AttributionUnresolved = 5,

    /// <summary>No sales and no permit in the category.</summary>
    NotInvolved = 6,
}

/// <summary>
/// Kinds of entries in a declaration's history, matching the moves between AlcoholDeclarationStatus
/// values.
/// </summary>
public enum AlcoholDeclarationEventKind
{
    DraftCreated = 1,
    Recalculated = 2,
    Acknowledged = 3,
    Finalized = 4,
    /// <summary>
    /// Reopened goes back from Final to Draft, so recalculation is possible again.
    /// </summary>
    Reopened = 5,
    Filed = 6,
    Superseded = 7,

    /// <summary>A manual adjustment was recorded.</summary>
    AdjustmentRecorded = 8,
}

/// <summary>
/// Kind of a manual declaration adjustment.
/// </summary>
public enum AlcoholAdjustmentKind
{
    /// <summary>
    /// One kind only, recorded for a return that comes after the declaration was calculated.
    /// </summary>
    ReturnAfterCalculation = 1,
}

/// <summary>What an operator acknowledged on a declaration.</summary>
public enum AlcoholAcknowledgementKind
{
    /// <summary>
    /// Each kind clears one block: UnmarkedLines clears UnmarkedNotReviewed, RefundAnomalies clears
    /// RefundsNotReviewed, SinglePointOfSale clears PointOfSaleNotAttested, and ReturnPolicy clears
    /// ReturnPolicyNotConfirmed.
    /// </summary>
    UnmarkedLines = 1,
    RefundAnomalies = 2,
    SinglePointOfSale = 3,
    ReturnPolicy = 4,
}

/// <summary>An irregular refund of an alcohol sale.</summary>
public enum AlcoholRefundAnomalyKind
{
    /// <summary>
    /// The refund was made in place instead of being taken back through returns.
    /// </summary>
    RefundedInPlace = 1,
    RefundedWithPartialReturns = 2,
}

public static class AlcoholReturnPolicies
{
    /// <summary>
    /// Version of the return policy rules; raising it marks earlier policy confirmations as made
    /// under other rules.
    /// </summary>
    public const int Version = 1;
}

/// <summary>Which year a returned alcohol sale is counted in.</summary>
public enum AlcoholReturnPolicy
{
    /// <summary>
    /// SaleYear keeps the return in the year of the sale; ReturnYear moves it to the year of the
    /// return.
    /// </summary>
    SaleYear = 1,
    ReturnYear = 2,
}

/// <summary>Whether a tariff is in force.</summary>
public enum AlcoholTariffStatus
{
    /// <summary>
    /// A pending tariff is not yet in force.
    /// </summary>
    Enacted = 1,
    Pending = 2,
}
