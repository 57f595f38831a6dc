namespace DraneTro.Core.ViewModels.Invoicing;

/// <summary>The stages of issuing an invoice for an order.</summary>
public enum QuickInvoiceStage
{
    Form,
    Confirm,
    Waiting,
    Printed,
    Late,
    Problem,
}
