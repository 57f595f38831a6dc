using DraneTro.Contracts.Billing;

namespace DraneTro.Core.ViewModels.Invoicing;

/// <summary>
/// Stan wysyłki faktury do KSeF w rozumieniu listy; brak wysyłki = dokument w ogóle nie był w KSeF.
/// </summary>
public static class InvoiceKsefStatusRules
{
    /// <summary>
    /// Every state other than Accepted, Rejected, OnHold or null, including any value added later,
    /// shows as Sending; the hold reason does not change the result.
    /// </summary>
    public static InvoiceKsefStatus Of(KsefSubmissionState? state, KsefHoldReason? hold)
        => state switch
        {
            KsefSubmissionState.Accepted => InvoiceKsefStatus.Accepted,
            KsefSubmissionState.Rejected => InvoiceKsefStatus.Rejected,
            KsefSubmissionState.OnHold => InvoiceKsefStatus.OnHold,
            null => InvoiceKsefStatus.NotSent,
            _ => InvoiceKsefStatus.Sending,
        };
}
