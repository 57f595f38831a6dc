using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Contracts.Inventory;

namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>One editable invoice line. Writes that come from the analysis go through
/// <see cref="ApplyFromAnalysis"/> so they are not taken as user choices.
/// `Analysis` carries the latest analysis result for the line.</summary>
public partial class InvoiceLineDraft : ObservableObject
{
    // Stable identity for the line, so it can be rendered in a keyed loop.
    public Guid Key { get; } = Guid.NewGuid();

    // True once the user has decided this line.
    public bool IsDecidedByUser { get; set; }

    /// <summary>The key of the last completed analysis pass. Null until the first
    /// analyzed pass.</summary>
    public string AnalyzedKey { get; set; }

    /// <summary>The key of an in-flight analysis pass.</summary>
    public string PendingKey { get; set; }

    /// <summary>True once the unit has been set outside <see cref="ApplyFromAnalysis"/>.
    /// An analysis-sourced unit yields while this is false; a user choice is final and
    /// survives re-analysis.</summary>
    public bool IsUnitSetByUser { get; private set; }

    /// <summary>True once the pack (qty / label) has been set outside
    /// <see cref="ApplyFromAnalysis"/> — re-analysis must not overwrite it.</summary>
    public bool IsPackSetByUser { get; private set; }

    /// <summary>Wraps a Core write done FROM the analysis (suggestions): suppresses the
    /// user-override tracking the setters add, so the fused write doesn't mark a
    /// suggested unit/pack as a user decision (which would strand the next suggestion).</summary>
    public void ApplyFromAnalysis(Action write)
    {
        // The flag is cleared in finally, so a throwing write cannot leave later user edits
        // untracked; a nested call would clear it early on its inner exit.
        _applying = true;
        try { write(); }
        finally { _applying = false; }
    }

    /// <summary>Quantity times unit price, a missing value counting as zero.</summary>
    public decimal LineTotal => (Quantity ?? 0m) * (UnitPrice ?? 0m);

    /// <summary>The line as input for processing: trimmed name, a blank SKU as null,
    /// missing quantity and price as zero.</summary>
    public InvoiceLineInput ToInput() =>
        new(Name.Trim(), string.IsNullOrWhiteSpace(Sku) ? null : Sku.Trim(), Quantity ?? 0m,
            UnitId, UnitText, PackQuantity, UnitPrice ?? 0m);

    private bool _applying; // set by ApplyFromAnalysis — the fused Core write is not the USER overriding

    /// <summary>
    /// ToInput trims Name without a null check, so Name must stay non-null.
    /// </summary>
    [ObservableProperty] private string _name = string.Empty;
    [ObservableProperty] private string _sku = string.Empty;
    [ObservableProperty] private decimal? _quantity;
    [ObservableProperty] private Guid? _unitId;
    [ObservableProperty] private string _unitText;
    [ObservableProperty] private decimal? _packQuantity;
    [ObservableProperty] private string _packLabel = string.Empty;
    [ObservableProperty] private decimal? _unitPrice;
    [ObservableProperty] private DateOnly? _expiryDate;
    [ObservableProperty] private InvoiceLineAnalysis _analysis;
    [ObservableProperty] private InvoiceLineAction? _action;
    [ObservableProperty] private Guid? _supplierItemId;
    [ObservableProperty] private Guid? _productId;    // resolved product for supplier-item writes

    // Create-new-product fields.
    [ObservableProperty] private string _newProductName = string.Empty;
    [ObservableProperty] private Guid? _newProductCategoryId;

    /// <summary>
    /// Trimmed equality lets a name that was copied untrimmed still follow the rename. Once the
    /// user types a different product name, renames stop flowing into it.
    /// </summary>
    partial void OnNameChanged(string oldValue, string newValue)
    {
        // The create-new-product name tracks a rename while it still matches the old name.
        if (NewProductName == oldValue?.Trim()) NewProductName = newValue.Trim();
    }

    /// <summary>
    /// LineTotal is computed, so it has to be raised by hand whenever either of its inputs changes;
    /// for example, 3 × 2.50 gives 7.50, and a null price gives 0.
    /// </summary>
    partial void OnQuantityChanged(decimal? value) => OnPropertyChanged(nameof(LineTotal));
    /// <summary>
    /// Re-entry must go through ApplyFromAnalysis; any other write to UnitId, even setting it back
    /// to null or to the same suggested value, marks the unit as the user's. The flag is never
    /// cleared here, so it holds for the life of the draft.
    /// </summary>
    partial void OnUnitIdChanged(Guid? _) { if (!_applying) IsUnitSetByUser = true; } // a USER unit choice sticks — analysis yields
    partial void OnPackQuantityChanged(decimal? _) { if (!_applying) IsPackSetByUser = true; }
    /// <summary>
    /// A change to either pack field alone claims the whole pack, so a label edit also stops
    /// re-analysis from replacing the pack quantity.
    /// </summary>
    partial void OnPackLabelChanged(string _) { if (!_applying) IsPackSetByUser = true; }
    partial void OnUnitPriceChanged(decimal? value) => OnPropertyChanged(nameof(LineTotal));
}
