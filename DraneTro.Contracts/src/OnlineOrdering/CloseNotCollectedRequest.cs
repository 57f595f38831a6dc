using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Request body for the §16.B not-collected close
/// <c>POST /api/tills/{tillId}/online-orders/{id}/close-not-collected</c>: the
/// non-arriving-customer sheet's refund radio + amount + optional note. The
/// radio maps onto the two codified refund close reasons (§19 Close reasons):
/// <see cref="OnlineNoShowRefund.Full"/> = "Not collected · full refund (Stripe)"
/// with the full order total,
/// <see cref="OnlineNoShowRefund.Partial"/> = "Not collected · partial refund
/// (Stripe)" with an amount 0 &lt; x &lt; total, and
/// <see cref="OnlineNoShowRefund.None"/> = "Not collected · no refund needed"
/// (amount omitted). Sweep the food pin first, then this close, then the
/// silent customer SMS that carries the restaurant-menu link. 403 for a
/// browser session without the online-ordering view grant.
/// </summary>
/// <param name="Refund">full, partial (amount required) or none.</param>
/// <param name="Amount">
/// Inc-VAT refund amount per TDD §11 step 10's symmetric payout rule — required
/// with <see cref="OnlineNoShowRefund.Partial"/> (strictly between 0 and the
/// order total; sentinel 0–1000000 carries the bound domain into the client),
/// omitted / ignored with <see cref="OnlineNoShowRefund.Full"/> (refunded in
/// full) or <see cref="OnlineNoShowRefund.None"/> (recorded as no refund).
/// </param>
/// <param name="Note">Optional free-text note rendered indented under the close line.</param>
public record CloseNotCollectedRequest(
    OnlineNoShowRefund Refund,
    [Range(0, 1_000_000)] decimal? Amount,
    [MaxLength(300)] string? Note);
