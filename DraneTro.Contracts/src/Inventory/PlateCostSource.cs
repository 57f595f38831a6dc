namespace DraneTro.Contracts.Inventory;

/// <summary>
/// Where a product's plate cost came from.
/// </summary>
public enum PlateCostSource
{
    /// <summary>
    /// None is 0, meaning no plate cost source is recorded.
    /// </summary>
    None = 0,
    Calculated = 1,
    Manual = 2,
}
