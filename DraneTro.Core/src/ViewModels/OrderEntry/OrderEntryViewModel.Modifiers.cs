namespace DraneTro.Core.ViewModels.OrderEntry;

using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Api.Core;
using DraneTro.Contracts.Catalog;

/// <summary>
/// The variant + modifier dialog. One step is on screen at a time: when the item has available
/// variants the first step is the variant list, and each modifier group gets its own step after it.
/// Also hosts the manage-modifiers dialog for a line that is already on the order.
/// </summary>
public sealed partial class OrderEntryViewModel
{
    /// <summary>True while the dialog is on its LAST step.</summary>
    public bool CustomizerIsLastStep => CustomizerStep >= CustomizerStepCount - 1;

    /// <summary>Drives the "Step 2 of 3" line.</summary>
    public string CustomizerStepLabel =>
        _localization.Format("orders.modifier.step", CustomizerStep + 1, CustomizerStepCount);

    /// <summary>True while answering the variant list.</summary>
    public bool CustomizerVariantsVisible => CustomizerOnVariants;

    /// <summary>The modifier group on screen right now; null on the variant step.</summary>
    public ModifierGroupRow? CustomizerCurrentGroup =>
        CustomizerOnVariants || CustomizerStep < 0 || CustomizerStep >= CustomizerGroups.Count
            ? null : CustomizerGroups[CustomizerStep];

    /// <summary>True while answering the current modifier group.</summary>
    public bool CustomizerGroupVisible => CustomizerCurrentGroup is not null;

    /// <summary>The dialog's title: the modifier group's name when answering one, else the item name.</summary>
    public string CustomizerHeaderTitle => CustomizerCurrentGroup?.Name ?? CustomizerTitle;

    /// <summary>Manage modifiers footer differs from regular order.</summary>
    public string CustomizerNextText =>
        _managePickerGroup is not null ? _localization["orders.manageMods.apply"] : _localization["orders.modifier.next"];

    /// <summary>
    /// On a middle step, Next waits only for the current group; the variant step has no group and
    /// always allows it.
    /// </summary>
    private bool CanCustomizerNext => CustomizerIsLastStep
        ? CanConfirmCustomizer
        : CustomizerCurrentGroup?.IsSatisfied != false;

    /// <summary>Re-points the dialog's template bindings after a step change and refreshes the nav commands.</summary>
    private void NotifyCustomizerStepChanged()
    {
        OnPropertyChanged(nameof(CustomizerHeaderTitle));
        OnPropertyChanged(nameof(CustomizerStepCount));
        OnPropertyChanged(nameof(CustomizerIsStepped));
        OnPropertyChanged(nameof(CustomizerCanGoBack));
        OnPropertyChanged(nameof(CustomizerIsLastStep));
        OnPropertyChanged(nameof(CustomizerStepLabel));
        OnPropertyChanged(nameof(CustomizerVariantsVisible));
        OnPropertyChanged(nameof(CustomizerCurrentGroup));
        OnPropertyChanged(nameof(CustomizerGroupVisible));
        OnPropertyChanged(nameof(CustomizerNextText));
        CustomizerBackCommand.NotifyCanExecuteChanged();
        CustomizerNextCommand.NotifyCanExecuteChanged();
    }

    // ===== variant + modifier dialog =======================================================

    [RelayCommand(CanExecute = nameof(CustomizerCanGoBack))]
    private void CustomizerBack()
    {
        if (CustomizerStep > 0)
            CustomizerStep--;
    }

    [RelayCommand(CanExecute = nameof(CanCustomizerNext))]
    private void CustomizerNext()
    {
        // On the variant step Next moves on to the first group, as a variant tap does. On the last
        // step Next confirms instead of advancing, so the step never passes the step count.
        if (CustomizerOnVariants && CustomizerGroups.Count > 0)
            CustomizerOnVariants = false;
        else if (!CustomizerIsLastStep)
            CustomizerStep++;
        else
            ConfirmCustomizer();
    }

    /// <summary>
    /// Opens the dialog for the card-tapped item: one step on screen at a time —
    /// the variant list first (when the item has available variants), each modifier group after it,
    /// and the confirm on the last step.
    /// </summary>
    public void OpenCustomizer(OfferItemDto item)
    {
        // The dialog stays shut while an order is being sent or only previewed, so no line is
        // added then.
        if (IsPreviewMode || IsSubmitting)
            return;
        _customizerItem = item;
        _managePickerGroup = null;
        CustomizerTitle = item.Name;
        CustomizerVariants.Clear();
        foreach (var v in item.Variants.Where(v => v.IsAvailable).OrderBy(v => v.DisplayOrder))
            CustomizerVariants.Add(new VariantOption(v, this));
        BuildModifierGroups(item);
        // Without available variants the dialog starts on the first modifier group.
        CustomizerOnVariants = CustomizerVariants.Count > 0;
        CustomizerStep = 0;
        OnPropertyChanged(nameof(CustomizerHasVariants));
        OnPropertyChanged(nameof(CustomizerHasModifiers));
        OnPropertyChanged(nameof(CustomizerConfirmText));
        ConfirmCustomizerCommand.NotifyCanExecuteChanged();
        NotifyCustomizerStepChanged();
        CustomizerVisible = true;
    }

    // ===== manage modifiers =================================================================

    /// <summary>True while the manage dialog is open and no group picker is over it.</summary>
    public bool ManageModsShown => ManageModsOpen && !CustomizerVisible;

    /// <summary>Applied modifiers as removable chips.</summary>
    public ObservableCollection<ManageAppliedChip> ManageApplied { get; } = [];

    /// <summary>The item's modifier groups, required ones first.</summary>
    public ObservableCollection<ManageGroupRow> ManageGroups { get; } = [];

    /// <summary>Item-level modifiers that belong to no group.</summary>
    public ObservableCollection<ManageModifierRow> ManageItemMods { get; } = [];

    /// <summary>Every other attachable modifier, filtered by the search text.</summary>
    public ObservableCollection<ManageModifierRow> ManageAllMods { get; } = [];

    public bool HasManageApplied => ManageApplied.Count > 0;
    public bool NoManageApplied => ManageApplied.Count == 0;
    public bool HasManageGroups => ManageGroups.Count > 0;
    public bool HasManageItemMods => ManageItemMods.Count > 0;

    /// <summary>
    /// Opens the manage-modifier dialog against one already-ordered line: the applied modifiers as chips,
    /// the item's groups and loose modifiers, and then every other attachable modifier once it has loaded.
    /// </summary>
    public async Task OpenManageModifiersAsync(OrderCheckLine line)
    {
        if (!line.CanManageModifiers || line.Item is not { } item)
            return;

        // Bumping the session makes any full-list load still running from an earlier open discard
        // its result.
        _manageSession++;
        _manageLine = line;
        _managePickerGroup = null;
        ManageSearch = string.Empty;
        // Applied modifiers resolve against what the item offers, so chips and check state share the
        // catalogue's instances; modifiers the item no longer offers are rebuilt from the line's record.
        var offered = item.ModifierGroups.SelectMany(g => g.Modifiers).Concat(item.Modifiers)
            .GroupBy(m => m.Id).ToDictionary(g => g.Key, g => g.First());
        _manageApplied.Clear();
        foreach (var m in line.OrderModifiers)
            _manageApplied.Add(offered.TryGetValue(m.ModifierId, out var known) ? known : RecordedModifier(m));

        ManageGroups.Clear();
        foreach (var g in item.ModifierGroups.OrderBy(g => g.IsRequired ? 0 : 1))
            ManageGroups.Add(new ManageGroupRow(g, this));
        // Modifiers shown inside a group are left out of the loose list so none appears twice.
        var groupModIds = item.ModifierGroups.SelectMany(g => g.Modifiers).Select(m => m.Id).ToHashSet();
        ManageItemMods.Clear();
        foreach (var m in item.Modifiers.Where(m => !groupModIds.Contains(m.Id)).OrderBy(m => m.DisplayOrder))
            ManageItemMods.Add(new ManageModifierRow(m, ShowsStockWarning(m), this));
        _manageAllRows.Clear();
        ManageAllMods.Clear();
        RefreshManage();
        ManageModsOpen = true;
        // The full list leaves out what is already shown in the groups and item modifiers.
        await LoadManageAllModsAsync(groupModIds.Concat(ManageItemMods.Select(r => r.Modifier.Id)).ToHashSet());
    }

    private async Task LoadManageAllModsAsync(HashSet<Guid> shownIds)
    {
        var session = _manageSession;
        ManageModsError = null;
        ManageModsLoading = true;
        ApiResult<List<ModifierDto>>? result;
        // A thrown call is folded into a null result so the dialog shows the load error rather
        // than failing.
        try { result = await _modifierService.GetAllAsync(); }
        catch (Exception) { result = null; }
        void Apply() => ApplyManageAllMods(session, result, shownIds);
        // Apply touches bound collections, so it runs on the UI thread; after the await the
        // continuation may be on a worker thread.
        if (_ui.IsMainThread)
            Apply();
        else
            _ui.BeginInvoke(new Action(Apply));
    }

    /// <summary>
    /// Internal-use modifiers and the overpay modifier never appear in the attachable list.
    /// </summary>
    private bool IsAttachableToItem(ModifierDto m) =>
        !m.IsInternalUsage && m.Id != _modules.OverpayModifierId;

    /// <summary>
    /// The rebuilt modifier carries only what the line recorded; the rest are fixed values so it
    /// can be shown and kept as a chip.
    /// </summary>
    private static ModifierDto RecordedModifier(DraneTro.Core.Ordering.IOrderLineModifier m) =>
        new(m.ModifierId, Guid.Empty, null, m.Name, m.PriceAdjustment, null, null,
            ModifierType.Addition, false, m.IsPercent, false,
            0, null, null, Array.Empty<Guid>(), Array.Empty<AllergenDto>(),
            m.ExcludeFromKitchen, false, true, null);

    /// <summary>Rebuilds the visible full-list rows from the search text. Applied
    /// state is identity — chips and check state share one ModifierDto per id per open session.</summary>
    private void RebuildManageAllMods()
    {
        // Empty or whitespace search shows every row.
        var q = ManageSearch?.Trim() ?? string.Empty;
        ManageAllMods.Clear();
        foreach (var r in _manageAllRows.Where(r => q.Length == 0 || r.Name.Contains(q, StringComparison.OrdinalIgnoreCase)))
            ManageAllMods.Add(r);
    }

    /// <summary>Done enables once every required group has its chips.</summary>
    public bool ManageModsDoneAllowed => ManageGroups.Where(g => g.IsRequired).All(g =>
        AppliedInGroup(g.Group) >= Math.Max(1, g.Group.MinSelection));

    private int AppliedInGroup(ModifierGroupDto g)
    {
        var ids = g.Modifiers.Select(m => m.Id).ToHashSet();
        return _manageApplied.Count(m => ids.Contains(m.Id));
    }

    /// <summary>
    /// A modifier can be removed only if every required group holding it would keep at least its
    /// minimum (at least 1) afterwards.
    /// </summary>
    private bool CanRemoveManageModifier(Guid modifierId) =>
        ManageGroups.All(g => !g.IsRequired ||
            g.Group.Modifiers.All(m => m.Id != modifierId) ||
            AppliedInGroup(g.Group) > Math.Max(1, g.Group.MinSelection));

    private void RefreshManage()
    {
        ManageApplied.Clear();
        foreach (var m in _manageApplied)
            ManageApplied.Add(new ManageAppliedChip(m, CanRemoveManageModifier(m.Id), this));
        var applied = _manageApplied.Select(m => m.Id).ToHashSet();
        // Check marks follow the applied set by id, in the loose list and the full list alike.
        foreach (var r in ManageItemMods.Concat(_manageAllRows))
            r.IsApplied = applied.Contains(r.Modifier.Id);
        RebuildManageAllMods();
        OnPropertyChanged(nameof(HasManageApplied));
        OnPropertyChanged(nameof(NoManageApplied));
        OnPropertyChanged(nameof(HasManageGroups));
        OnPropertyChanged(nameof(HasManageItemMods));
        OnPropertyChanged(nameof(ManageModsDoneAllowed));
        DoneManageModifiersCommand.NotifyCanExecuteChanged();
    }

    public void RemoveManageModifier(Guid modifierId)
    {
        if (!CanRemoveManageModifier(modifierId))
            return;
        // Removing nothing means the id was not applied, so the chips are not rebuilt.
        if (_manageApplied.RemoveAll(m => m.Id == modifierId) == 0)
            return;
        RefreshManage();
    }

    public void ToggleManageModifier(ModifierDto modifier)
    {
        var existing = _manageApplied.FirstOrDefault(m => m.Id == modifier.Id);
        if (existing is not null)
        {
            if (!CanRemoveManageModifier(modifier.Id))
                return;
            _manageApplied.Remove(existing);
        }
        else
            _manageApplied.Add(modifier);
        RefreshManage();
    }

    /// <summary>Opens the dialog as a picker for one group of the managed line.</summary>
    public void OpenManageGroupPicker(ManageGroupRow group)
    {
        var item = _manageLine?.Item;
        if (item is null)
            return;
        _managePickerGroup = group;
        _customizerItem = item;
        var dto = group.Group;
        CustomizerTitle = group.Name;
        var row = new ModifierGroupRow(dto.Id, dto.Name, dto.IsRequired, dto.IsInternalUsage, dto.MinSelection, dto.MaxSelection, this);
        foreach (var m in dto.Modifiers.OrderBy(m => m.DisplayOrder))
            row.Modifiers.Add(new ModifierOption(m, row, ShowsStockWarning(m)));
        // The picker opens with the line's current modifiers for this group already ticked.
        PreselectFrom(row, _manageApplied.Select(m => m.Id).ToHashSet());
        CustomizerVariants.Clear();
        CustomizerGroups.Clear();
        CustomizerGroups.Add(row);
        CustomizerOnVariants = false;
        CustomizerStep = 0;
        OnPropertyChanged(nameof(CustomizerHasVariants));
        OnPropertyChanged(nameof(CustomizerHasModifiers));
        OnPropertyChanged(nameof(CustomizerConfirmText));
        ConfirmCustomizerCommand.NotifyCanExecuteChanged();
        NotifyCustomizerStepChanged();
        CustomizerVisible = true;
    }

    private void ApplyManageGroupPicker(ManageGroupRow group)
    {
        var groupIds = group.Group.Modifiers.Select(m => m.Id).ToHashSet();
        // The picker's choice replaces the group wholesale: all of its modifiers leave, then the
        // selected ones come back.
        _manageApplied.RemoveAll(m => groupIds.Contains(m.Id));
        foreach (var option in CustomizerGroups.SelectMany(g => g.Modifiers).Where(o => o.IsSelected))
            _manageApplied.Add(option.Modifier);
        RefreshManage();
    }

    private void CloseManageGroupPicker()
    {
        CustomizerVisible = false;
        _customizerItem = null;
        _managePickerGroup = null;
        CustomizerGroups.Clear();
        NotifyCustomizerStepChanged();
    }

    [RelayCommand(CanExecute = nameof(ManageModsDoneAllowed))]
    private void DoneManageModifiers() => CloseManageModifiers();

    /// <summary>
    /// Dismissing keeps the edits only when the required groups are still filled; otherwise they
    /// are dropped.
    /// </summary>
    [RelayCommand]
    private void DismissManageModifiers() => CloseManageModifiers(ManageModsDoneAllowed);

    /// <summary>Closes the line dialogs and saves an open note, so none of them writes to another line.</summary>
    private void SettleLineDialogs()
    {
        // The group picker is closed first so its state is cleared before the manage dialog
        // underneath is closed.
        if (_managePickerGroup is not null)
            CloseManageGroupPicker();
        // Closing commits only when required groups are filled, so a half-edited line never gets
        // saved.
        if (ManageModsOpen)
            CloseManageModifiers(ManageModsDoneAllowed);
        if (NoteLine is not null)
            SaveNote();
    }

    private void CloseManageModifiers(bool commit = true)
    {
        if (commit)
            CommitManageModifiers();
        // Bumping the session here makes a load still in flight drop its result instead of filling
        // the closed dialog.
        _manageSession++;
        ManageModsOpen = false;
        ManageModsLoading = false;
        ManageModsError = null;
        _manageLine = null;
        _manageApplied.Clear();
        _manageAllRows.Clear();
        ManageApplied.Clear();
        ManageGroups.Clear();
        ManageItemMods.Clear();
        ManageAllMods.Clear();
    }

    private void CommitManageModifiers()
    {
        var line = _manageLine;
        if (line is not { Item: { } item })
            return;
        // Comparing sorted ids means the same modifiers in a different order count as unchanged
        // and the line is left alone.
        if (line.OrderModifiers.Select(m => m.ModifierId).OrderBy(id => id)
            .SequenceEqual(_manageApplied.Select(m => m.Id).OrderBy(id => id)))
            return;
        // The line may have left the cart while the dialog was open; then there is nothing to
        // rewrite.
        var index = Lines.IndexOf(line);
        if (index < 0)
            return;
        var v = line.Variant ?? item.Variants.FirstOrDefault(v => v.Id == line.VariantId);
        var mods = _manageApplied
            .Select(m => new CheckLineModifier(m))
            .ToList();
        // A line with more than one piece is not rebuilt whole: one piece is peeled off with the new
        // modifiers and the rest keeps its old ones.
        OrderCheckLine replacement;
        // Example: a line of 3 with new modifiers becomes 2 with the old modifiers plus a new line
        // of 1 right below it.
        if (line.Quantity > 1)
        {
            line.Quantity--;
            replacement = new OrderCheckLine(item, this, v, mods, line.ManualPrice)
                { Note = line.Note, IsPostponed = line.IsPostponed };
            Lines.Insert(index + 1, replacement);
            // The row order must learn the new line's place, or it would not sit after its source
            // line in the same course.
            RowOrder.InsertAfter(line.LineId, replacement.LineId);
            OnCartChanged();
        }
        else
        {
            ReplaceLineItemBacked(line.LineId, item, v, mods);
            // The rebuilt line takes the old one's slot, so it is read back at the same index.
            replacement = Lines[index];
        }
        // After the change the line may now equal another line, so both fold into one instead of
        // showing two identical rows.
        MergeIntoTwin(replacement);
    }

    /// <summary>Folds a changed line into a matching line of the same (item, variant, mods), price,
    /// note and postponement in the same course.</summary>
    private void MergeIntoTwin(OrderCheckLine line)
    {
        // Lines are twins only when mods, price, note, postponement and course all match, so
        // merging never changes what the kitchen or bill sees.
        if (Lines.FirstOrDefault(l => l != line && !l.IsModifierLine
                && l.MergeKey == line.MergeKey && l.UnitPrice == line.UnitPrice
                && l.Note == line.Note && l.IsPostponed == line.IsPostponed
                && RowOrder.SameCourse(l.LineId, line.LineId)) is not { } twin)
            return;
        // The twin keeps its place and absorbs the quantity; the changed line is the one removed.
        twin.Quantity += line.Quantity;
        Lines.Remove(line);
        OnCartChanged();
    }

    /// <summary>Builds the dialog's modifier groups from the catalogue, required groups first; modifiers
    /// that belong to no group all fall into one generic "Extras" group at the end.</summary>
    private void BuildModifierGroups(OfferItemDto item)
    {
        CustomizerGroups.Clear();
        var known = new HashSet<Guid>();
        foreach (var g in item.ModifierGroups.OrderBy(g => g.IsRequired ? 0 : 1))
        {
            var row = new ModifierGroupRow(g.Id, g.Name, g.IsRequired, g.IsInternalUsage, g.MinSelection, g.MaxSelection, this);
            foreach (var m in g.Modifiers.OrderBy(m => m.DisplayOrder))
            {
                known.Add(m.Id);
                row.Modifiers.Add(new ModifierOption(m, row, ShowsStockWarning(m)));
            }
            PreselectDefaults(row);
            CustomizerGroups.Add(row);
        }
        // Modifiers already shown in a group are not repeated in the extras group.
        var ungrouped = item.Modifiers.Where(m => !known.Contains(m.Id))
            .OrderBy(m => m.DisplayOrder).ToList();
        if (ungrouped.Count > 0)
        {
            // The extras group uses an empty id, is optional and has no maximum.
            var extras = new ModifierGroupRow(Guid.Empty, _localization["orders.modifier.extras"],
                isRequired: false, isInternalUsage: false, minSelection: 0, maxSelection: null, this);
            foreach (var m in ungrouped)
                extras.Modifiers.Add(new ModifierOption(m, extras, ShowsStockWarning(m)));
            CustomizerGroups.Add(extras);
        }
    }
}
