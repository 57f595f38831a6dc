namespace DraneTro.Core.ViewModels.Invoicing;

/// <summary>Which documents the invoice list shows.</summary>
public enum InvoiceKindFilter
{
    All,
    Invoices,
    Corrections,
}
