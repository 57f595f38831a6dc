namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>The first thing wrong with an invoice line, in the order it is checked.</summary>
public enum InvoiceLineIssue
{
    None,
    NameMissing,
    QuantityInvalid,
    PriceInvalid,
    PackInvalid,
    UnitMissing,
    UnitIncompatible,
    DecisionMissing,
    NewProductNameMissing,
}
