using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.Catalog;

namespace DraneTro.Core.ViewModels.OrderEntry;

/// <summary>
/// ViewModel for the order-entry screen: catalog browsing, the item customizer and the open check's lines.
/// </summary>
public partial class OrderEntryViewModel : ObservableObject
{
    /// <summary>Selects every option in the row whose modifier id is in <paramref name="ids"/>.</summary>
    private static void PreselectFrom(ModifierGroupRow row, IReadOnlyCollection<Guid> ids)
    {
        foreach (var option in row.Modifiers)
        {
            if (ids.Contains(option.Modifier.Id))
                option.IsSelected = true;
        }
    }

    /// <summary>Selects the row's default modifiers: the first one for single-select rows, otherwise as many as the maximum allows.</summary>
    private static void PreselectDefaults(ModifierGroupRow row)
    {
        var defaults = row.Modifiers.Where(o => o.Modifier.IsDefault).ToList();
        if (row.IsSingleSelect)
        {
            // A single-select row takes only the first default even if several are flagged; with
            // no default nothing is selected.
            if (defaults.FirstOrDefault() is { } first)
                first.IsSelected = true;
            return;
        }

        foreach (var option in defaults)
        {
            // Defaults are taken in catalog order until the row's maximum is reached; later
            // defaults are skipped, not swapped in. With no maximum every default is selected.
            if (row.MaxSelection is { } max && row.SelectedCount >= max)
                continue;
            option.IsSelected = true;
        }
    }

    /// <summary>Shows a stock warning only when the Inventory module is enabled and the modifier is out of stock.</summary>
    private bool ShowsStockWarning(ModifierDto m) => _modules.IsInventoryEnabled && !m.IsStockAvailable;

    #region Picker

    /// <summary>Refresh "Confirm" and "Next" when selections change.</summary>
    public void OnCustomizerSelectionChanged()
    {
        // Both commands' CanExecute depend on the current selections, so they are re-queried on
        // every change.
        ConfirmCustomizerCommand.NotifyCanExecuteChanged();
        CustomizerNextCommand.NotifyCanExecuteChanged();
    }

    /// <summary>Variant tapped — exactly one is selected.</summary>
    public void SelectVariant(VariantOption chosen)
    {
        // Reference comparison, so two equal-looking options never both stay selected.
        foreach (var v in CustomizerVariants)
            v.IsSelected = ReferenceEquals(v, chosen);

        // Only the variant step reacts to the tap. With no modifier groups to step through, this tap
        // is the whole interaction: confirm. With groups, move on to step 0.
        if (!CustomizerOnVariants)
            return;

        if (CustomizerGroups.Count == 0)
        {
            ConfirmCustomizer();
            return;
        }

        // Leaving the variant step means later variant taps only change the selection and no
        // longer advance or confirm.
        CustomizerStep = 0;
        CustomizerOnVariants = false;
    }

    [RelayCommand(CanExecute = nameof(CanConfirmCustomizer))]
    private void ConfirmCustomizer()
    {
        // While a manage-group picker is open, the customizer is reused for it, so Confirm applies
        // that picker instead of adding a line.
        if (_managePickerGroup is { } mg)
        {
            ApplyManageGroupPicker(mg);
            CloseManageGroupPicker();
            return;
        }

        // Without an item being customized there is nothing to add; the customizer stays as it is.
        if (_customizerItem is null) return;
        // Variant is null when the item has no variants or none is selected.
        var variant = CustomizerVariants.FirstOrDefault(v => v.IsSelected)?.Variant;
        var mods = CustomizerGroups
            .SelectMany(g => g.Modifiers)
            .Where(m => m.IsSelected)
            .Select(m => new CheckLineModifier(m.Modifier))
            .ToList();
        // Modifiers are gathered from every group in group order, so their order on the line
        // follows the customizer's.
        AddLine(_customizerItem, variant, mods);
        CustomizerVisible = false;
        // Cleared after hiding so a later Confirm without a new item is a no-op.
        _customizerItem = null;
    }

    [RelayCommand]
    private void CancelCustomizer()
    {
        // Cancel while a manage-group picker is open closes only that picker and leaves the
        // customizer's own state untouched.
        if (_managePickerGroup is not null)
        {
            CloseManageGroupPicker();
            return;
        }
        CustomizerVisible = false;
        _customizerItem = null;
    }

    /// <summary>
    /// Replaces a line's variant + modifiers in place instead of removing and re-adding, so the line keeps
    /// its position in the cart. Keeps <see cref="OrderCheckLine.LineId"/> too: the line's identity is the
    /// same, it just carries different content.
    /// </summary>
    public void ReplaceLineItemBacked(
        Guid lineId, OfferItemDto item, OfferItemVariantDto variant,
        IReadOnlyList<CheckLineModifier> modifiers)
    {
        // Lines is snapshotted into a list only to get FindIndex; an unknown lineId (e.g. a line
        // already removed) is ignored and nothing changes.
        var index = Lines.ToList().FindIndex(l => l.LineId == lineId);
        if (index < 0)
            return;

        var existing = Lines[index];
        // A brand-new OrderCheckLine built from the fresh (item, variant, mods) inputs. LineId and the
        // manual price are carried across explicitly, and Quantity, Note and IsPostponed are copied so
        // they don't reset when the line is rebuilt.
        Lines[index] = new OrderCheckLine(
            item,
            this,
            variant,
            modifiers,
            existing.ManualPrice,
            existing.LineId) { Quantity = existing.Quantity, Note = existing.Note, IsPostponed = existing.IsPostponed };
        // Replacing an element raises a collection change, but totals and derived flags are
        // refreshed only through OnCartChanged.
        OnCartChanged();
    }

    #endregion

    #region Per-line actions (the Figma kebab)

    /// <summary>Removes one line from the open check without asking for confirmation.</summary>
    public void RemoveLine(OrderCheckLine line)
    {
        Lines.Remove(line);
        // Removing a line that isn't in Lines still refreshes totals and saves the draft.
        OnCartChanged();
    }

    #endregion

    #region Note dialog (the Figma centered modal)

    /// <summary>True while the note modal is open for a line.</summary>
    public bool IsNoteDialogOpen => NoteLine is not null;

    /// <summary>Opens the note modal for a line, seeding the draft from the line's existing note (or blank).</summary>
    public void OpenNoteEditor(OrderCheckLine line)
    {
        // A null note seeds an empty draft, so the editor never binds to null.
        NoteDraft = line.Note ?? string.Empty;
        NoteLine = line;
    }

    [RelayCommand]
    private void SaveNote()
    {
        if (NoteLine is { } line)
            line.Note = string.IsNullOrWhiteSpace(NoteDraft) ? null : NoteDraft.Trim();
        CloseNoteEditor();
    }

    [RelayCommand]
    private void CancelNote() => CloseNoteEditor();

    private void CloseNoteEditor()
    {
        // Close the line's actions popover too, so cancelling/saving the dialog
        // doesn't land back on the stale kebab menu.
        if (NoteLine is { } line)
            line.ActionsOpen = false;

        // Clearing NoteLine is what closes the modal, since IsNoteDialogOpen follows it.
        NoteLine = null;
    }

    #endregion

    #region Remove-line confirmation (the Figma DELETE THIS LINE? modal)

    /// <summary>
    /// True while the confirm prompt for a pending line removal is open. Nothing is removed until the
    /// user confirms; <see cref="RemoveLine"/> does the actual removing.
    /// </summary>
    public bool IsRemoveLineConfirmOpen => PendingRemoveLine is not null;

    public string RemoveLineName => PendingRemoveLine?.Name ?? string.Empty;

    public void RequestRemoveLine(OrderCheckLine line)
    {
        PendingRemoveLine = line;
    }

    [RelayCommand]
    private void ConfirmRemoveLine()
    {
        // RemoveLine runs before the pending line is cleared; confirming with nothing pending only
        // closes the prompt.
        if (PendingRemoveLine is { } line)
            RemoveLine(line);
        PendingRemoveLine = null;
    }

    [RelayCommand]
    private void CancelRemoveLine() => PendingRemoveLine = null;

    #endregion

    #region Derived UI state

    public void OnCartChanged()
    {
        // The delivery fee is synced first so the totals raised below already include it.
        SyncDeliveryFee();
        RefreshRows();
        OnPropertyChanged(nameof(Subtotal));
        OnPropertyChanged(nameof(Total));
        OnPropertyChanged(nameof(TaxRows));
        OnPropertyChanged(nameof(ShowTaxLines));
        OnPropertyChanged(nameof(HasLines));
        OnPropertyChanged(nameof(IsCheckLoading));
        OnPropertyChanged(nameof(IsCheckEmpty));
        OnPropertyChanged(nameof(IsSummaryVisible));
        OnPropertyChanged(nameof(CanApply));
        OnPropertyChanged(nameof(CanPay));
        OnPropertyChanged(nameof(CanPrintPreCheck));
        NotifyDiscount();
        // An emptied check drops the pre-check hold for the active tab, except in preview mode.
        if (Lines.Count == 0 && !IsPreviewMode)
            DropPrecheckHold(_activeTabId);
        // The draft is saved last, after totals and holds reflect the change.
        SaveDraft();
    }

    #endregion

    #region View switching & search

    [RelayCommand]
    private void ShowMenu() => View = OrderEntryView.Menu;

    [RelayCommand]
    private void ShowCheck() => View = OrderEntryView.Check;

    // Toggle: either tap of the magnifier flips search <-> browse, rather than a plain "go to
    // search" — re-hitting it from an already-open search view would otherwise be a dead press.
    [RelayCommand]
    private void ToggleSearch()
    {
        // Leaving search clears the query so reopening search starts empty.
        if (IsSearchView)
        {
            SearchText = string.Empty;
            View = OrderEntryView.Menu;
        }
        else
        {
            View = OrderEntryView.Search;
        }
    }

    #endregion

    #region Observable properties

    /// <summary>
    /// Every view-dependent visibility flag is listed here; a new one must be added or bindings
    /// won't refresh on view change.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(
        nameof(IsMenuView), nameof(IsCheckView), nameof(IsSearchView), nameof(IsCatalogPaneVisible),
        nameof(IsMenuPanelVisible), nameof(IsCheckPanelVisible), nameof(IsSearchPanelVisible), nameof(SearchItems))]
    public partial OrderEntryView View { get; set; } = OrderEntryView.Menu;

    /// <summary>True on the split layout; false on the single-pane layout.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(
        nameof(IsCatalogPaneVisible), nameof(IsMenuPanelVisible), nameof(IsCheckPanelVisible),
        nameof(IsSearchPanelVisible), nameof(IsViewSwitchVisible), nameof(IsInlineSearchVisible),
        nameof(ShowDeliveryClientAddress), nameof(IsFieldsBarVisible), nameof(IsPreviewPagerBarVisible),
        nameof(HasPreviewPager), nameof(IsRibbonVisible), nameof(IsTableDropdownOpen), nameof(IsTableSheetOpen),
        nameof(IsOrderTypeDropdownOpen), nameof(IsOrderTypeSheetOpen), nameof(IsSelectDropdownOpen),
        nameof(IsItemGridVisible), nameof(ListItems), nameof(GridItems), nameof(SearchItems),
        nameof(IsItemListVisible), nameof(IsHeaderVisible))]
    public partial bool IsSplitLayout { get; set; }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(NoSearchResults), nameof(IsRibbonVisible), nameof(HasSearchText))]
    public partial string SearchText { get; set; }

    /// <summary>Title of the items pane in browse mode.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasItemsHeader))]
    public partial string? ItemsHeader { get; set; }

    /// <summary>True while the visible item lists are known to be out of date.</summary>
    [ObservableProperty]
    public partial bool AreItemsStale { get; set; }

    /// <summary>
    /// Catalog loading also feeds the check's loading and empty states, not only the catalog's.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsCatalogEmpty), nameof(IsCheckLoading), nameof(IsCheckEmpty))]
    public partial bool IsCatalogLoading { get; set; }

    /// <summary>True while the check is pending; feeds the check's loading and empty states.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsCheckLoading), nameof(IsCheckEmpty))]
    public partial bool IsCheckPending { get; set; }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsCatalogEmpty))]
    public partial string? LoadError { get; set; }

    /// <summary>True while the discount picker is open.</summary>
    [ObservableProperty]
    public partial bool DiscountPickerOpen { get; set; }

    /// <summary>True while the client picker is open.</summary>
    [ObservableProperty]
    public partial bool ClientPickerOpen { get; set; }

    #endregion
}
