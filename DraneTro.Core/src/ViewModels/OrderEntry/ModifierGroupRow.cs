using System;
using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;

namespace DraneTro.Core.ViewModels.OrderEntry;

/// <summary>
/// Visual row in the order-entry customizer — represents one
/// <see cref="DraneTro.Contracts.Catalog.ModifierGroupDto"/> and carries the
/// option-row collection bound to its <c>ItemsControl</c>.
///
/// Selection rules:
///  - <see cref="IsRequired"/> true → at least one option must be selected.
///  - <see cref="MaxSelection"/> = 1 → single-select (radio behaviour, picking another
///    option clears the previous one); > 1 → multi-select up to that bound; null → unlimited.
///
/// State is local-only while the popup is open. On confirm the parent
/// <see cref="OrderEntryViewModel.BuildSelectedDtos"/> reads back the
/// <see cref="ModifierOption.IsSelected"/> flags.
/// </summary>
public partial class ModifierGroupRow : ObservableObject
{
    /// <summary>Group identifier from the catalog snapshot.</summary>
    public Guid Id { get; }

    /// <summary>Group name as exposed by the catalog (e.g. "Kaaskeuze").</summary>
    public string Name { get; }

    /// <summary>True when the kitchen group is required — at least one option must be selected.</summary>
    public bool IsRequired { get; }

    /// <summary>True when the group is flagged for internal usage in the catalog.</summary>
    public bool IsInternalUsage { get; }

    /// <summary>True when no selection is required — convenience inverse of <see cref="IsRequired"/> for binding.</summary>
    public bool IsOptional => !IsRequired;

    /// <summary>Lower bound on selections. Required groups clamp to ≥ 1 in <see cref="EffectiveMin"/>.</summary>
    private readonly int _minSelection;

    /// <summary>Optional upper bound on selections (null = unlimited).</summary>
    public int? MaxSelection { get; }

    /// <summary>True when only one option may be selected at a time (radio behaviour).</summary>
    public bool IsSingleSelect => MaxSelection == 1;

    /// <summary>True when more than one option may be selected at a time (multi-select behaviour).</summary>
    public bool IsMultiSelect => MaxSelection != 1;

    /// <summary>All options for this group, ordered as the catalog returned them. Stable across re-renders — the UI binds once and reflects mutations through <see cref="ModifierOption.IsSelected"/>.</summary>
    public ObservableCollection<ModifierOption> Modifiers { get; }

    /// <summary>Currently selected option count — drives the UI's "X / Y selected" indicator.</summary>
    public int SelectedCount => Modifiers.Count(m => m.IsSelected);

    /// <summary>Effective minimum after required-clamp (≥ 1 when <see cref="IsRequired"/> is true).</summary>
    public int EffectiveMin => IsRequired ? Math.Max(1, _minSelection) : _minSelection;

    /// <summary>True when <see cref="SelectedCount"/> meets <see cref="EffectiveMin"/> — drives the Confirm button's enabled state.</summary>
    public bool IsSatisfied => SelectedCount >= EffectiveMin;

    /// <summary>Back-reference to the popup VM so option clicks can push the new selection back into the parent's property chain (re-render, validity, …).</summary>
    private readonly OrderEntryViewModel _parent;

    /// <summary>
    /// Build a customizer row from one modifier group plus its modifiers.
    /// </summary>
    /// <param name="id">Catalog group id.</param>
    /// <param name="name">User-facing header.</param>
    /// <param name="isRequired">True when at least one option must be selected before confirm is enabled.</param>
    /// <param name="isInternalUsage">True when the group is flagged for internal usage.</param>
    /// <param name="minSelection">Lower bound on selections (≥ 1 forced when required).</param>
    /// <param name="maxSelection">Upper bound or null for unlimited.</param>
    /// <param name="parent">Back-reference to the popup VM that triggers re-selection plumbing on option toggle.</param>
    public ModifierGroupRow(
        Guid id,
        string name,
        bool isRequired,
        bool isInternalUsage,
        int minSelection,
        int? maxSelection,
        OrderEntryViewModel parent)
    {
        Id = id;
        Name = name;
        IsRequired = isRequired;
        IsInternalUsage = isInternalUsage;
        // Kept unclamped; EffectiveMin applies the required clamp, so a required group with
        // minSelection 0 still needs 1 pick.
        _minSelection = minSelection;
        MaxSelection = maxSelection;
        _parent = parent;
        // Created empty and filled by the caller after construction, since each option needs this
        // row as its group reference.
        Modifiers = new ObservableCollection<ModifierOption>();
    }

    /// <summary>
    /// User-driven toggle from a modifier option row.
    ///  - Single-select (radio): deselects every sibling, then selects the clicked option;
    ///    clicking the selected option clears it unless the group is required.
    ///  - Multi-select: toggles in place; respects <see cref="MaxSelection"/> upper bound.
    /// </summary>
    public void Toggle(ModifierOption option)
    {
        // MaxSelection of exactly 1 is radio mode; 0 or negative values fall to the multi-select
        // branch, where a non-null bound of 0 blocks every new pick.
        if (IsSingleSelect)
        {
            if (option.IsSelected)
            {
                // A required single-select group keeps its one pick, so clicking the chosen option
                // is a no-op and the group can never drop below its clamped minimum of 1.
                if (!IsRequired) option.IsSelected = false;
            }
            else
            {
                // Clearing and setting in one pass guarantees exactly one selected option
                // afterwards, whatever state the siblings were in before the click.
                foreach (var m in Modifiers) m.IsSelected = ReferenceEquals(m, option);
            }
        }
        else
        {
            // Deselecting is always allowed in multi-select, even when it takes a required group
            // below EffectiveMin; IsSatisfied then turns false and blocks confirm instead.
            if (option.IsSelected)
            {
                option.IsSelected = false;
            }
            else if (MaxSelection is null || SelectedCount < MaxSelection)
            {
                // Reached only when under the bound; at the cap the click is ignored silently,
                // e.g. with MaxSelection 3 and 3 picked a fourth click changes nothing.
                option.IsSelected = true;
            }
        }
        // Called on every click, including ignored ones, so the parent re-reads SelectedCount and
        // IsSatisfied, which are computed and raise no change notification themselves.
        _parent.OnCustomizerSelectionChanged();
    }
}
