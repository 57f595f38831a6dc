using DraneTro.Contracts.Billing;

namespace DraneTro.Core.ViewModels.Invoicing;

/// <summary>
/// Which purchase invoices the list shows: All, or one <see cref="PurchaseInvoiceStatus"/>, whose
/// number each member carries.
/// </summary>
public enum PurchaseStatusFilter
{
    All = 0,
    New = (int)PurchaseInvoiceStatus.New,
    Received = (int)PurchaseInvoiceStatus.Received,
    NotForStock = (int)PurchaseInvoiceStatus.NotForStock,
}
