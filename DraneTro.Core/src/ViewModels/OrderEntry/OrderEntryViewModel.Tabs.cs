using System.Collections.ObjectModel;


using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.TMS;
using DraneTro.Core.Services.Sync;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class OrderEntryViewModel
{
    /// <summary>While this island has Multi-Check on (a RUNNING island query — the flag
    /// can change without showing again), the mini-menu carries a bill tab strip.</summary>
    public bool IsMultiCheckVisible => _modules.IsOrderMultiCheckEnabled;

    public ObservableCollection<CheckTabRow> Tabs { get; } = [];

    /// <summary>
    /// Turning Multi-Check on entering an empty terminal starts its first bill as a
    /// tab, so the strip appears populated from the outset — "Bill 1" is current.
    /// </summary>
    private void EnsureTabs()
    {
        if (!_modules.IsOrderMultiCheckEnabled || Tabs.Count > 0)
        {
            return;
        }
        var first = new CheckTabRow(Guid.NewGuid(), NextTabName(), this) { IsActive = true };
        Tabs.Add(first);
        _activeTabId = first.Id;
        RefreshTabDeleteFlags();
    }

    private string NextTabName()
    {
        var prefix = _localization["orders.receipt"] + " ";
        // Only names of the form prefix plus a positive number count as used. Renamed tabs are
        // ignored.
        var used = Tabs
            .Select(t => int.TryParse(t.Name.StartsWith(prefix) ? t.Name[prefix.Length..] : null, out var n) ? n : 0)
            .Where(n => n > 0)
            .ToHashSet();

        // This takes the lowest free number. With "Bill 1" and "Bill 3" present, the next tab is
        // "Bill 2".
        var n = 1;
        while (used.Contains(n))
        {
            n++;
        }
        return $"{prefix}{n}";
    }

    private void RefreshTabDeleteFlags()
    {
        foreach (var t in Tabs)
        {
            // With a single tab its delete button is hidden, matching the guard in
            // RequestDeleteTab.
            t.ShowDelete = Tabs.Count > 1;
        }
    }

    /// <summary>Saves the selected tab's receipt back into its own slot before leaving it.</summary>
    private void SnapshotActiveTab()
    {
        // Guid.Empty means no check is active yet, so there is no slot to save into.
        if (_activeTabId != Guid.Empty)
        {
            _tabLines[_activeTabId] = [.. Lines];
        }
    }

    /// <summary>
    /// Selects a tab, puts its receipt on screen and tells the client.
    /// </summary>
    private void LoadTabInto(CheckTabRow tab)
    {
        _activeTabId = tab.Id;
        Lines.Clear();
        if (_tabLines.TryGetValue(tab.Id, out var lines))
        {
            foreach (var l in lines)
            {
                Lines.Add(l);
            }
        }

        foreach (var t in Tabs)
        {
            t.IsActive = t.Id == tab.Id;
        }

        OnCartChanged();
        NotifyClient();
    }

    [RelayCommand]
    private void AddTab()
    {
        if (IsPreviewMode || IsSubmitting)
        {
            return;
        }
        SettleLineDialogs();

        // Re-ordering is per check, so it ends with the check it belongs to — the
        // new bill starts from the menu's own order.
        RowOrder.EndReorder();
        SnapshotActiveTab();

        var tab = new CheckTabRow(Guid.NewGuid(), NextTabName(), this);
        Tabs.Add(tab);
        // The empty slot is created before loading, so the new tab never picks up the previous
        // tab's lines.
        _tabLines[tab.Id] = [];
        LoadTabInto(tab);
        RefreshTabDeleteFlags();
        View = OrderEntryView.Menu;
    }

    public void SetActiveTab(CheckTabRow tab)
    {
        if (tab.Id == _activeTabId || IsPreviewMode || IsSubmitting)
        {
            return;
        }
        SettleLineDialogs();

        // The ordering is per check: it follows its own bill, never a neighbour
        // that was reordered last.
        RowOrder.EndReorder();
        SnapshotActiveTab();
        LoadTabInto(tab);
    }

    /// <summary>
    /// Removes a bill together with its lines, row order, precheck hold and client
    /// entry; the last bill cannot be removed.
    /// </summary>
    public void RequestDeleteTab(CheckTabRow tab)
    {
        if (Tabs.Count <= 1)
        {
            return;
        }
        SettleLineDialogs();

        var deletingActive = tab.Id == _activeTabId;
        // Everything keyed by the tab id is removed, so nothing stale reappears if the id shows up
        // again in a draft.
        _tabLines.Remove(tab.Id);
        _tabRowOrders.Remove(tab.Id);
        DropPrecheckHold(tab.Id);
        _tabClients.Remove(tab.Id);
        Tabs.Remove(tab);

        if (deletingActive)
        {
            // When the active tab is deleted, the last remaining tab takes over. That tab is
            // guaranteed to exist because at least two tabs were present.
            LoadTabInto(Tabs[^1]);
        }
        RefreshTabDeleteFlags();
        // Persisted like any other change: a deleted bill must not survive an app
        // restart just because it was saved as a draft earlier.
        SaveDraft();
    }

    private string? ActiveTabName => Tabs.FirstOrDefault(t => t.Id == _activeTabId)?.Name;

    public bool CanConfirmTabRename => !string.IsNullOrWhiteSpace(TabRenameText);

    public void OpenTabRename(CheckTabRow tab)
    {
        _renamingTabId = tab.Id;
        TabRenameText = tab.Name;
        TabRenameOpen = true;
    }

    [RelayCommand(CanExecute = nameof(CanConfirmTabRename))]
    private void ConfirmTabRename()
    {
        var name = TabRenameText?.Trim();
        // A name that is blank after trimming leaves the tab's name unchanged. The dialog still
        // closes and the draft is saved.
        if (!string.IsNullOrEmpty(name)
            && Tabs.FirstOrDefault(t => t.Id == _renamingTabId) is { } tab)
        {
            tab.Name = name;
        }
        TabRenameOpen = false;
        SaveDraft();
    }

    [RelayCommand]
    private void CancelTabRename() => TabRenameOpen = false;

    /// <summary>
    /// The table picker is shown while the tables module is on and the terminal does
    /// not key its checks with a typed table number instead.
    /// </summary>
    public bool IsTablePickerVisible => TablesModuleOn && !TableIsMoot;

    private bool TablesModuleOn => _modules.IsOrderTableEnabled && _modules.IsTablesEnabled;

    public ObservableCollection<TableRoomGroup> TableRooms { get; } = [];

    public bool HasSelectedTable => _selectedTableId is not null;

    public string SelectedTableLabel => _selectedTableName ?? _localization["orders.table.placeholder"];

    [RelayCommand]
    private void OpenTablePicker()
    {
        // Only one popover is open at a time; opening the table picker closes the type picker.
        OrderTypePickerOpen = false;
        TablePickerOpen = true;
    }

    [RelayCommand]
    private void CloseTablePicker() => TablePickerOpen = false;

    /// <summary>
    /// One group per room in the rooms' order, led by a row for no table. The groups are rebuilt
    /// only when the rooms changed.
    /// </summary>
    private void BuildTableRooms(IReadOnlyList<FloorPlanDto>? floorPlans)
    {
        var rooms = (floorPlans ?? []).OrderBy(p => p.SortOrder).ToList();
        var fingerprint = ContentFingerprint.Of(rooms);
        if (fingerprint != _tableRoomsFingerprint)
        {
            _tableRoomsFingerprint = fingerprint;
            TableRooms.Clear();
            var none = new TableOption(null, _localization["orders.table.placeholder"], this);
            TableRooms.Add(new TableRoomGroup(null, [none]));
            foreach (var room in rooms)
                TableRooms.Add(new TableRoomGroup(room.Name,
                    room.Tables.OrderBy(t => t.Name).Select(t => new TableOption(t.Id, t.Name, this)).ToList())
                    { ShowHeader = rooms.Count > 1 });
        }
        SyncTableSelection();
    }

    /// <summary>Marks the selected table's row.</summary>
    private void SyncTableSelection()
    {
        foreach (var option in TableRooms.SelectMany(g => g.Tables))
            option.IsSelected = option.Id == _selectedTableId;
    }

    public void SelectTable(Guid? id, string? name)
    {
        _selectedTableId = id;
        _selectedTableName = name;
        OnPropertyChanged(nameof(SelectedTableLabel));
        OnPropertyChanged(nameof(HasSelectedTable));
        OnPropertyChanged(nameof(PreviewTableLabel));
        SyncTableSelection();
        TablePickerOpen = false;
        _ = SeedGuestsFromTableAsync(id);
        SaveDraft();
    }
}
