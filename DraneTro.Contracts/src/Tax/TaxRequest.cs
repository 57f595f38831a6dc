namespace DraneTro.Contracts.Tax;

/// <summary>
/// Input of a tax computation: jurisdiction, tax point date, currency, price basis,
/// supply and buyer details, the seller's VAT registration, the lines and the applied discounts.
/// </summary>
public sealed record TaxRequest(
    string Jurisdiction,
    DateOnly TaxPointDate,
    string Currency,
    int MinorUnits,
    PriceBasis Basis,
    string SupplyType,
    string BuyerKind,
    bool SellerVatRegistered,
    IReadOnlyList<TaxLine> Lines,
    IReadOnlyList<DiscountApplication> Discounts);
