namespace DraneTro.Core.Ordering;

/// <summary>What to do about the receipt of a payment that is tried again.</summary>
public enum RetryReceiptKind
{
    NotResolved,
    Reuse,
    ReapplyCoupon,
    Create,
}
