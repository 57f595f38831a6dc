using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.Catalog;

namespace DraneTro.Core.ViewModels.OrderEntry;

/// <summary>
/// One toggleable modifier inside a <see cref="ModifierGroupRow"/>. Holds the
/// catalog DTO and the per-popup selection flag the user toggles.
/// </summary>
public partial class ModifierOption : ObservableObject
{
    /// <summary>
    /// Build a modifier option backed by its catalog DTO.
    /// </summary>
    /// <param name="modifier">Catalog modifier carrying the name, price and price-type metadata.</param>
    /// <param name="group">Back-reference to the parent group so the toggle command can drive its single/multi behaviour.</param>
    /// <param name="showStockWarning">True when this modifier's product is currently out of stock — the option row will display a warning by default.</param>
    public ModifierOption(ModifierDto modifier, ModifierGroupRow group, bool showStockWarning)
    {
        // Kept as the original DTO so the parent can collect selected options' modifiers directly
        // when building the result.
        Modifier = modifier;
        _group = group;
        // Set once per popup; out-of-stock options stay selectable and only show a hint.
        ShowStockWarning = showStockWarning;
    }

    /// <summary>Source catalog modifier — primarily used by the parent VM when serialising selected options.</summary>
    public ModifierDto Modifier { get; }

    /// <summary>Modifier name exposed for the row's primary text binding.</summary>
    public string Name => Modifier.Name;

    /// <summary>Flat or percent surcharge (interpreted by <see cref="IsPercent"/>).</summary>
    public decimal Price => Modifier.Price;

    /// <summary>True when <see cref="Price"/> represents a percentage rather than a flat amount.</summary>
    public bool IsPercent => Modifier.IsPercent;

    /// <summary>
    /// True when the modifier has a non-zero surcharge and the row should
    /// show it. Zero-cost modifiers such as "Niet" show no price.
    /// </summary>
    public bool HasPrice => Modifier.Price != 0m;

    /// <summary>
    /// True when the modifier's product is currently tracked + out of
    /// stock. The popup renders a soft hint but keeps the option
    /// selectable — kitchen can still fire the food, for some items
    /// (manufactured / prepared) inventory is purely informational.
    /// </summary>
    public bool ShowStockWarning { get; }

    /// <summary>True when this option is currently part of the pending selection — drives the row's checked / radio-chosen visual state.</summary>
    [ObservableProperty]
    public partial bool IsSelected { get; set; }

    /// <summary>Widget click command — delegates to the parent group's <see cref="ModifierGroupRow.Toggle"/> to honour single/multi-select rules and group bounds.</summary>
    [RelayCommand]
    private void Toggle() => _group.Toggle(this);

    /// <summary>
    /// Toggle goes through the group rather than flipping IsSelected here, so radio clearing and
    /// the MaxSelection cap are always applied.
    /// </summary>
    private readonly ModifierGroupRow _group;
}
