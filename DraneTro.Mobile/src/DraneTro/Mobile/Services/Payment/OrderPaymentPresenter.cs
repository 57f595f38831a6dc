namespace DraneTro.Mobile.Services.Payment;

/// <summary>
/// Holds the delegate that presents the payment flow for an order.
/// </summary>
public sealed class OrderPaymentPresenter : IOrderPaymentPresenter
{
    /// <inheritdoc />
    public Func<Guid, Task<bool>>? Present { get; set; }
}
