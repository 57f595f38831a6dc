namespace DraneTro.Core.ViewModels.Invoicing;

/// <summary>Where a sales invoice stands with KSeF.</summary>
public enum InvoiceKsefStatus
{
    Draft,
    NotSent,
    Sending,
    OnHold,
    Accepted,
    Rejected,
}
