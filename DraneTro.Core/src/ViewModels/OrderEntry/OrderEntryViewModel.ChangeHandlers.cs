/*
 * Connects the source-generated property hooks of the order-entry view model to their follow-up
 * work. Edits to search text rebuild the item, manage-mods or check-modifier lists, and edits to
 * table, pager or guest text save the draft. The attributes name the dependent properties whose
 * change events fire with each one. Changing hooks run before the new value is stored, and Changed
 * hooks run after it.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class OrderEntryViewModel : ObservableObject
{
    /// <summary>
    /// Switching to the wide layout while the search view is showing returns to Menu. The card
    /// width is reapplied in both directions.
    /// </summary>
    partial void OnIsSplitLayoutChanged(bool value)
    {
        // Going wide restores the menu under check+tabs.
        if (value && IsSearchView) View = OrderEntryView.Menu;
        ApplySectionCardWidth();
    }
    /// <summary>
    /// Every search keystroke rebuilds the item list.
    /// </summary>
    partial void OnSearchTextChanged(string value) => RebuildItems(false, false);

    // ------------------------------------------------------- order-type picker
    partial void OnOrderTypePickerOpenChanging(bool value) => _orderTypesShown |= value;

    // -------------------------------------------------------- floor-plan puck
    partial void OnTablePickerOpenChanging(bool value) => _tableRoomsShown |= value;

    // ------------------------------------------------------- courier payment
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsCourierCashOutline))]
    public partial bool IsCourierCashOffered { get; set; }
    /// <summary>
    /// Each card outline flag depends on both the offered and preselected flags, so both raise its
    /// change event.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsCourierCardOutline))]
    public partial bool IsCourierCardOffered { get; set; }
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsCourierCashOutline))]
    public partial bool IsCourierCashPreselected { get; set; }
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsCourierCardOutline))]
    public partial bool IsCourierCardPreselected { get; set; }

    // ------------------------------------------------------------ menu browsing
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsListMode), nameof(IsCardsMode),
        nameof(IsItemListVisible), nameof(IsItemGridVisible), nameof(ListItems), nameof(GridItems))]
    public partial MenuViewMode MenuViewMode { get; set; }

    // -------------------------------------------------------------------- checks
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsNoteDialogOpen))]
    public partial OrderCheckLine? NoteLine { get; set; }
    [ObservableProperty] public partial string NoteDraft { get; set; } = "";
    /// <summary>
    /// Setting or clearing the pending line refreshes the confirm-dialog flag and the displayed
    /// name together.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsRemoveLineConfirmOpen), nameof(RemoveLineName))]
    public partial OrderCheckLine? PendingRemoveLine { get; set; }

    // ------------------------------------------------------------ manual price
    [ObservableProperty] public partial bool ManualPriceOpen { get; set; }
    /// <summary>
    /// Each edit re-evaluates CanConfirmManualPrice and the command's CanExecute, so the confirm
    /// button follows the typed text.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanConfirmManualPrice)), NotifyCanExecuteChangedFor(nameof(ConfirmManualPriceCommand))]
    public partial string ManualPriceText { get; set; } = "";

    // --------------------------------------------------- customizer popup state
    [ObservableProperty] public partial bool CustomizerVisible { get; set; }
    [ObservableProperty] public partial string CustomizerTitle { get; set; } = "";
    [ObservableProperty] public partial bool CustomizerOnVariants { get; set; }
    [ObservableProperty] public partial int CustomizerStep { get; set; }
    /// <summary>
    /// ManageModsShown also depends on ManageModsOpen, which notifies it through its attribute.
    /// </summary>
    partial void OnCustomizerVisibleChanged(bool value)
        => OnPropertyChanged(nameof(ManageModsShown));
    /// <summary>
    /// The variants flag and the step both feed the same step notification.
    /// </summary>
    partial void OnCustomizerOnVariantsChanged(bool value) => NotifyCustomizerStepChanged();
    partial void OnCustomizerStepChanged(int value) => NotifyCustomizerStepChanged();

    // ------------------------------------------------ manage-mods popup state
    [ObservableProperty, NotifyPropertyChangedFor(nameof(ManageModsShown))]
    public partial bool ManageModsOpen { get; set; }
    [ObservableProperty] public partial bool ManageModsLoading { get; set; }
    [ObservableProperty] public partial string ManageModsError { get; set; } = "";
    [ObservableProperty]
    public partial string ManageSearch { get; set; } = "";
    /// <summary>
    /// The full modifier list is rebuilt on every change to the search text.
    /// </summary>
    partial void OnManageSearchChanged(string value) => RebuildManageAllMods();

    // ----------------------------------------------------- table # · guests
    partial void OnTableNumberTextChanged(string value) => SaveDraft();
    partial void OnPagerTextChanged(string value) => SaveDraft();
    partial void OnCheckGuestsTextChanged(string value)
    {
        // Guest text written by seeding code exits here, so it neither marks the count as
        // user-touched nor saves a draft.
        if (_seedingGuests) return;
        _guestsTouched = true;
        SaveDraft();
    }

    // ------------------------------------------------------------------ ready by
    partial void OnReadyByEnabledChanged(bool value) => NotifyReadyByMode();
    partial void OnReadyByIsRelativeChanged(bool value) => NotifyReadyByMode();

    // ------------------------------------------------------- check modifiers
    partial void OnCheckModSearchChanged(string value) => RebuildCheckModifiers();

    // ------------------------------------------------------------ preview mode
    partial void OnIsPreviewModeChanged(bool value)
    {
        // Entering preview mode locks editing on every tab, and leaving it unlocks all of them.
        foreach (var tab in Tabs) tab.CanEdit = !value;
        OnPropertyChanged(nameof(IsDeliveryClientVisible));
    }
}
