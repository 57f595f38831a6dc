namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>Výsledek <c>POST /online/payment/retry</c> — the minted re-pay link.</summary>
/// <param name="PaymentUrl">The hosted payment page to open now.</param>
public record RetryOnlinePaymentResponse(string PaymentUrl);
