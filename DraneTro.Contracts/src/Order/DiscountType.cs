namespace DraneTro.Contracts.Order;

/// <summary>
/// Discount calculation type.
/// </summary>
public enum DiscountType
{
    /// <summary>Percentage-based discount.</summary>
    Percentage = 1,

    /// <summary>Fixed amount discount.</summary>
    Fixed = 2,
}
