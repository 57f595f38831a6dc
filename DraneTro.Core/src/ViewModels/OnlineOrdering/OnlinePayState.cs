namespace DraneTro.Core.ViewModels.OnlineOrdering;

/// <summary>Whether an online order is paid, and how.</summary>
public enum OnlinePayState
{
    Due,
    Paid,
    PaidOnline,
}
