namespace DraneTro.Core.ViewModels.OnlineOrdering;

/// <summary>The steps of the guest checkout, in order.</summary>
public enum CheckoutStep
{
    Basket,
    When,
    Address,
    Details,
    Payment,
}
