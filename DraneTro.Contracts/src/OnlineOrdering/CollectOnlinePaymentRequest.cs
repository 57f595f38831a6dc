using DraneTro.Contracts.Order;

namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>How the balance of an online order was taken when it was collected.</summary>
public record CollectOnlinePaymentRequest(PaymentMethod Method);
