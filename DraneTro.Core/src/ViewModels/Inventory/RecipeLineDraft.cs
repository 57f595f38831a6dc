namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>One raw-material line on the product Recipe editor. UnitId is the unit the quantity is expressed in; stock is in the base unit and the API converts (FromUnitId/ToUnitId).</summary>
public class RecipeLineDraft
{
    public Guid ProductId { get; set; }
    public decimal Quantity { get; set; }
    public Guid UnitId { get; set; }

    /// <summary>From 0 up to (not including) 100, null when unset (a valid quantity with no waste figure).</summary>
    public decimal? WastePercent { get; set; }

    /// <summary>
    /// WastePercent of 100 or more is rejected. With a quantity of 2 and waste of 10,
    /// EffectiveQuantity is 2 × 1.10 = 2.2. Null or zero waste draws exactly the quantity.
    /// </summary>
    public bool IsValid => ProductId != Guid.Empty && UnitId != Guid.Empty && Quantity > 0
        && (WastePercent is null or >= 0 and < 100);

    /// <summary>The stock actually drawn: the quantity grown by the waste allowance.</summary>
    public decimal EffectiveQuantity => WastePercent is > 0 and var p
        ? Quantity * (1 + p / 100)
        : Quantity;
}
