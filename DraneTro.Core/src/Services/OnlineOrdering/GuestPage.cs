namespace DraneTro.Core.Services.OnlineOrdering;

/// <summary>The guest pages that keep a basket of their own.</summary>
public enum GuestPage
{
    Order,
    OrderAgain,
}
