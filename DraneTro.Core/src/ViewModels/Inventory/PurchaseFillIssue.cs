namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>Why a purchase invoice could not fill the invoice entry.</summary>
public enum PurchaseFillIssue
{
    None,
    Unavailable,
    AlreadyReceived,
    Correction,
    Unreadable,
}
