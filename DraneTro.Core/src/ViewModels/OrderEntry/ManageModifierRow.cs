using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.Catalog;

namespace DraneTro.Core.ViewModels.OrderEntry;

/// <summary>
/// Toggle row shown in the order-entry "Manage Modifiers" popup. One
/// per modifier in the merged catalog (favourites ∪ kitchen knockouts).
/// Switched on or off the selected line by <see cref="ToggleCommand"/>.
/// </summary>
public partial class ManageModifierRow : ObservableObject
{
    /// <summary>Build a single popup row.</summary>
    /// <param name="modifier">Catalog modifier (knocked-out entries flow through even without favourite assignment).</param>
    /// <param name="showStockWarning">True when the modifier is currently out of stock — popup shows a hint, never blocks.</param>
    /// <param name="parent">Back-reference so the toggle command can drive parent's append/remove logic.</param>
    public ManageModifierRow(ModifierDto modifier, bool showStockWarning, OrderEntryViewModel parent)
    {
        // The same DTO instance is read by Name, Price, IsPercent and HasPrice, and handed back
        // unchanged to ToggleManageModifier.
        Modifier = modifier;
        // Fixed at construction; the stock hint does not refresh while the popup stays open and
        // never disables the toggle.
        ShowStockWarning = showStockWarning;
        // The row never sets IsApplied itself; the parent decides whether to append or remove and
        // updates the flag.
        _parent = parent;
    }

    /// <summary>Catalog modifier this row represents (no local copy — re-used as the canonical DTO).</summary>
    public ModifierDto Modifier { get; }

    /// <summary>Modifier name forwarded from <see cref="Modifier"/> for binding convenience.</summary>
    public string Name => Modifier.Name;

    /// <summary>Flat or percent amount (interpreted by <see cref="IsPercent"/>).</summary>
    public decimal Price => Modifier.Price;

    /// <summary>True when <see cref="Price"/> represents a percentage rather than a flat amount.</summary>
    public bool IsPercent => Modifier.IsPercent;

    /// <summary>True when the row should show the price suffix (skips zero-cost modifiers like Niet / Apart).</summary>
    public bool HasPrice => Modifier.Price != 0m;

    /// <summary>
    /// True when the modifier's product is currently tracked + out of stock.
    /// The popup shows a soft hint; the toggle still adds/removes the
    /// modifier — kitchen can still fire the food without inventory
    /// enforcement (manufactured items, prepared dishes, ...).
    /// </summary>
    public bool ShowStockWarning { get; }

    /// <summary>
    /// Required for the toggle command; every click is routed through the parent so line edits stay
    /// in one place.
    /// </summary>
    private readonly OrderEntryViewModel _parent;

    /// <summary>
    /// True when the modifier is currently attached to the selected
    /// product line. Driven by the toggle command (which appends or
    /// removes the modifier from the line) and refreshed by
    /// <see cref="OrderEntryViewModel.ToggleManageModifier"/>.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsNotApplied))]
    public partial bool IsApplied { get; set; }

    /// <summary>Inverse of <see cref="IsApplied"/> — handy as a binding condition / style trigger.</summary>
    public bool IsNotApplied => !IsApplied;

    /// <summary>Toggle this modifier on/off the selected line (append or remove on demand).</summary>
    [RelayCommand]
    private void Toggle() => _parent.ToggleManageModifier(Modifier);
}
