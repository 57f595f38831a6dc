using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Api.Services;
using DraneTro.Contracts.Catalog;
using DraneTro.Core.Helpers;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services;
using DraneTro.Core.Services.Catalog;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Offline;
using DraneTro.Core.Services.Printing;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.Services.Sync;
using DraneTro.Core.ViewModels.Crm;
using DraneTro.Lib.Services;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class OrderEntryViewModel : ObservableObject
{
    private readonly ICatalogProvider _catalogProvider;
    private readonly OrderService _orderService;
    private readonly TmsLayoutCache _tableLayout;
    private readonly ModifierService _modifierService;
    private readonly MeasurementUnitService _measurementUnitService;
    private readonly DiscountCardCache _discountCards;
    private readonly PaymentViewModel _discount;
    private readonly ClientPickerViewModel _clientPicker;
    private readonly ModuleService _modules;
    private readonly IProfileService _profile;
    private readonly ILocalizationService _localization;
    private readonly IConfigService _config;
    private readonly IOrderEntryNavigator _navigator;
    private readonly IUiThread _ui;
    private readonly ILocalPrintService _localPrint;
    private readonly IOrderOutbox _outbox;
    private readonly ILocalOrderNumbers _localOrderNumbers;
    private readonly IOrderDraftStore _draftStore;
    private readonly OrganizationService? _organizationService;
    private readonly StockWarningService? _stockWarnings;
    private readonly IToastService? _toast;
    private readonly IVenueAgentPrint? _venueAgentPrint;
    private readonly IServerWaitBudget? _serverWaitBudget;

    // When course planning is off the row order is cleared and no plan is built.
    public bool IsCoursesEnabled => _modules.IsOrderCoursesEnabled;

    // Postponing a line is only offered while course planning is off.
    public bool CanPostpone => !_modules.IsOrderCoursesEnabled;

    /// <summary>
    /// A line that is already postponed keeps the option even with courses on, so it can still be
    /// changed back.
    /// </summary>
    public bool CanPostponeLine(bool isPostponed) => CanPostpone || isPostponed;

    /// <summary>
    /// This is the same rule as CanAddCourse, with the dish check, row order and host state
    /// supplied by the caller.
    /// </summary>
    public bool CanAddCourseTo(
        bool hasDish,
        DraneTro.Core.Ordering.CheckRowOrder rows,
        bool hostSubmitting,
        bool orderPaid) => IsCoursesEnabled
        && (hasDish || rows.HasLinesAbove)
        && !IsPreviewMode
        && !IsSubmitting
        && !hostSubmitting
        && !orderPaid;

    /// <summary>
    /// The order's visual rows for the selected tab. It is never exposed to
    /// the UI directly — the UI renders <see cref="Rows"/>, which is synced
    /// from this.
    /// </summary>
    public CheckRowOrder RowOrder => _hostRowOrder ?? RowOrderFor(_activeTabId);

    private readonly Dictionary<Guid, CheckRowOrder> _tabRowOrders = [];

    public CheckRowOrder RowOrderFor(Guid checkId)
    {
        // A tab's row order is created on first request, so every check id always has one.
        if (!_tabRowOrders.TryGetValue(checkId, out var rows))
            _tabRowOrders[checkId] = rows = new CheckRowOrder();
        return rows;
    }

    /// <summary>Drop a removed tab's order so later rows can never be planned against it.</summary>
    public void ForgetRowOrder(Guid checkId) => _tabRowOrders.Remove(checkId);

    /// <summary>Forget every tab's order — the session has been submitted.</summary>
    public void ForgetRowOrders() => _tabRowOrders.Clear();

    private CheckRowOrder? _hostRowOrder;

    public void UseRowOrder(CheckRowOrder rows) => _hostRowOrder = rows;

    /// <summary>
    /// The plan the course separators compose, recalculated whenever rows are refreshed.
    /// </summary>
    public CoursePlan CoursePlan { get; private set; } = CoursePlan.None;

    public bool HasCourses => CoursePlan.HasCourses;

    /// <summary>
    /// The order as rendered: line cards and course dividers in the order
    /// they were laid down. Synced from <see cref="RowOrder"/> rather than
    /// hand-shuffled, so this list is the single place the order lives for
    /// the UI — inserting a divider here and reordering a line both move the
    /// same rows, which is what keeps them from drifting apart.
    /// </summary>
    public ObservableCollection<ICheckRow> Rows { get; } = [];

    /// <summary>Separator rows keep their identity across resyncs.</summary>
    private readonly Dictionary<Guid, CourseSeparatorRow> _separatorRows = [];

    private DateTime _reorderBegunAt;

    public bool IsReordering => RowOrder.IsReordering;

    public bool CanSwipeDelete => !IsReordering;

    /// <summary>
    /// Modifier lines alone do not allow a course. At least one dish, or lines above, is needed.
    /// </summary>
    public bool CanAddCourse => IsCoursesEnabled
        && (Lines.Any(l => !l.IsModifierLine) || RowOrder.HasLinesAbove)
        && !IsPreviewMode
        && !IsSubmitting;

    private void NotifyCourseSetting()
    {
        OnPropertyChanged(nameof(IsCoursesEnabled));
        OnPropertyChanged(nameof(CanPostpone));
        OnPropertyChanged(nameof(CanAddCourse));
        foreach (var l in Lines) l.NotifyCanPostpone();
    }

    [RelayCommand]
    private void AddCourseSeparator()
    {
        if (!CanAddCourse) return;
        // Any pick in progress is ended before the new separator is added.
        RowOrder.EndReorder();
        RowOrder.AddSeparator();
        OnCartChanged();
    }

    public void RemoveCourseSeparator(Guid separatorId)
    {
        // Separators cannot be swiped away while reordering. Only a successful removal drops the
        // cached row and raises a cart change.
        if (IsReordering || !RowOrder.RemoveSeparator(separatorId)) return;
        _separatorRows.Remove(separatorId);
        OnCartChanged();
    }

    /// <summary>Removes the separator currently picked for reordering.</summary>
    public void RemovePickedCourseSeparator(Guid separatorId)
    {
        // This acts only on the separator that is currently picked, and is refused during preview
        // or submit.
        if (IsPreviewMode || IsSubmitting || RowOrder.ReorderTarget != separatorId) return;
        RowOrder.EndReorder();
        // Reordering has already ended at this point, so if removal fails the rows are still
        // refreshed to clear the picked state.
        if (!RowOrder.RemoveSeparator(separatorId))
        {
            RefreshRows();
            return;
        }
        _separatorRows.Remove(separatorId);
        OnCartChanged();
    }

    public bool BeginReorder(Guid rowId)
    {
        if (!IsCoursesEnabled || IsPreviewMode || IsSubmitting) return false;
        // Swipe drawers are closed before reordering starts, so no line shows open actions while
        // rows are moving.
        foreach (var l in Lines) l.ActionsOpen = false;
        if (!RowOrder.BeginReorder(rowId)) return false;
        // The time is recorded only when BeginReorder on the row order succeeded, so a refused
        // attempt does not reset the grace window.
        _reorderBegunAt = DateTime.UtcNow;
        RefreshRows();
        return true;
    }

    /// <summary>A tap ends reordering, unless it lands right after the reorder began.</summary>
    public void TapRow(Guid rowId)
    {
        // A tap that arrives within ReorderTapGrace of BeginReorder is ignored. This stops the
        // same gesture that started reordering from ending it straight away.
        if (!RowOrder.IsReordering || DateTime.UtcNow - _reorderBegunAt < ReorderTapGrace) return;
        EndReorder();
    }

    public void TapSeparator(Guid rowId)
    {
        // Outside reordering, a tap on a separator picks it up. During reordering it behaves like
        // any other row tap.
        if (!RowOrder.IsReordering)
        {
            BeginReorder(rowId);
            return;
        }
        TapRow(rowId);
    }

    [RelayCommand]
    public void EndReorder()
    {
        if (!RowOrder.IsReordering) return;
        RowOrder.EndReorder();
        RefreshRows();
    }

    [RelayCommand]
    private void MoveReorderUp() => MoveReorderTarget(-1);

    [RelayCommand]
    private void MoveReorderDown() => MoveReorderTarget(1);

    public bool MoveReorderTarget(int delta)
    {
        if (IsPreviewMode || IsSubmitting || !RowOrder.MoveTarget(delta)) return false;
        OnCartChanged();
        return true;
    }

    [RelayCommand]
    private void BeginReorderRow(ICheckRow? row)
    {
        if (row != null) BeginReorder(row.RowId);
    }

    [RelayCommand]
    private void DropReorderTarget(int delta)
    {
        // A drop with zero delta is ignored.
        if (delta != 0) MoveReorderTarget(delta);
    }

    public bool MoveReorderTargetTo(int index)
    {
        // This fails when nothing is picked. MoveTo decides whether the index is allowed.
        if (IsPreviewMode || IsSubmitting
            || RowOrder.ReorderTarget is not { } target
            || !RowOrder.MoveTo(target, index))
            return false;
        OnCartChanged();
        return true;
    }

    private void RefreshRows()
    {
        var rows = RowOrder;
        // Modifier lines are passed as billing lines before Sync so that the row order can treat
        // them differently from dishes when it plans and orders rows.
        rows.SetBillingLines(Lines.Where(l => l.IsModifierLine).Select(l => l.LineId));

        // With courses off, or with no lines and nothing above, any separators and custom order
        // are discarded, and the rows become just the lines in their current order.
        if (!IsCoursesEnabled || (Lines.Count == 0 && !rows.HasLinesAbove))
        {
            rows.Clear();
            rows.Sync(Lines.Select(l => l.LineId));
        }
        else
        {
            rows.Sync(Lines.Select(l => l.LineId));
            // Bring the check lines into the row order's sequence.
            var ordered = rows.OrderLines(Lines, l => l.LineId);
            // Lines is reordered in place with Move, one position at a time, so its items keep
            // their identity and its change notifications stay small. Each step puts the right
            // line at index i.
            for (var i = 0; i < ordered.Count; i++)
            {
                var from = Lines.IndexOf(ordered[i]);
                if (from != i) Lines.Move(from, i);
            }
        }

        // The plan is taken after Sync and ordering, so course numbers reflect the current rows.
        CoursePlan = rows.Plan();

        var linesById = Lines.ToDictionary(l => l.LineId);
        var desired = new List<ICheckRow>(rows.Rows.Count);
        foreach (var key in rows.Rows)
        {
            if (key.IsSeparator)
            {
                if (!_separatorRows.TryGetValue(key.Id, out var separator))
                    _separatorRows[key.Id] = separator = new CourseSeparatorRow(key.Id, this);
                separator.Course = CoursePlan.SeparatorCourse(key.Id);
                separator.IsReorderTarget = rows.ReorderTarget == key.Id;
                separator.CanSwipe = !rows.IsReordering;
                desired.Add(separator);
            }
            else if (linesById.TryGetValue(key.Id, out var line))
            {
                line.Course = CoursePlan.CourseOf(line.LineId);
                line.IsReorderTarget = rows.ReorderTarget == line.LineId;
                line.CanSwipe = !rows.IsReordering;
                desired.Add(line);
            }
        }

        // Cached separator rows whose id is no longer in the row order are dropped, so a removed
        // separator is not reused and the cache does not keep growing.
        foreach (var id in _separatorRows.Keys.Where(id => rows.IndexOf(id) < 0).ToList())
            _separatorRows.Remove(id);

        for (var i = 0; i < desired.Count; i++)
        {
            if (desired[i] is OrderCheckLine checkLine)
            {
                // The neighbours come from desired, the final sequence, rather than from Rows,
                // which has not been synced yet. The first line never has IsAfterCourse set, and
                // the last line never has IsBeforeCourse set.
                checkLine.IsBeforeCourse = i + 1 < desired.Count && desired[i + 1].IsSeparator;
                checkLine.IsAfterCourse = i > 0 && desired[i - 1].IsSeparator;
            }
        }

        SyncRows(desired);
        NotifyCourseSetting();
        OnPropertyChanged(nameof(HasCourses));
        OnPropertyChanged(nameof(IsReordering));
        OnPropertyChanged(nameof(CanSwipeDelete));
    }

    /// <summary>Brings <see cref="Rows"/> in line with the desired rows by removes, inserts and moves only.</summary>
    private void SyncRows(IReadOnlyList<ICheckRow> desired)
    {
        // Rows are matched by reference, not by equality, so the separator objects cached in
        // _separatorRows and the line objects from Lines keep their identity in the UI. An
        // equal-but-different instance would then count as a new row.
        var keep = desired.ToHashSet<object>(ReferenceEqualityComparer.Instance);
        // Removal runs from the end so that RemoveAt never shifts an index the loop has yet to
        // visit.
        for (var i = Rows.Count - 1; i >= 0; i--)
        {
            if (!keep.Contains(Rows[i])) Rows.RemoveAt(i);
        }
        // After the removals every row left in Rows is also in desired. Fixing positions from 0
        // upward means each Insert or Move only disturbs rows after i. For example, with Rows [B,
        // A] and desired [A, B], A is moved from index 1 to 0, and B is then already at 1.
        for (var i = 0; i < desired.Count; i++)
        {
            var at = IndexOfRow(desired[i]);
            if (at == i) continue;
            if (at < 0) Rows.Insert(i, desired[i]);
            else Rows.Move(at, i);
        }
    }

    private int IndexOfRow(ICheckRow row)
    {
        for (var i = 0; i < Rows.Count; i++)
        {
            if (ReferenceEquals(Rows[i], row)) return i;
        }
        return -1;
    }

    private IReadOnlyList<int>? CourseBreaksOf(Guid tabId)
    {
        // The result is null when the tab has no row order or no separators.
        if (!_tabRowOrders.TryGetValue(tabId, out var rows) || !rows.HasSeparators) return null;
        return rows.SeparatorIndices();
    }

    private int? CourseOfLine(IOrderLine line) =>
        line is OrderCheckLine checkLine ? CoursePlan.CourseOf(checkLine.LineId) : null;

    /// <summary>
    /// With courses off, merging is never blocked. Otherwise a fresh plan decides whether the
    /// existing line can absorb the new one.
    /// </summary>
    private bool CanMergeIntoForCourses(OrderCheckLine existing) =>
        !IsCoursesEnabled || RowOrder.Plan().CanMergeInto(existing.LineId);

    public OrderEntryViewModel(
        ICatalogProvider catalogProvider,
        OrderService orderService,
        TmsLayoutCache tableLayout,
        ModifierService modifierService,
        MeasurementUnitService measurementUnitService,
        DiscountCardCache discountCards,
        PaymentViewModel discount,
        ClientPickerViewModel clientPicker,
        ModuleService modules,
        IProfileService profile,
        ILocalizationService localization,
        IConfigService config,
        IOrderEntryNavigator navigator,
        IUiThread ui,
        ILocalPrintService localPrint,
        IOrderOutbox outbox,
        ILocalOrderNumbers localOrderNumbers,
        IOrderDraftStore draftStore,
        OrganizationService? organizationService = null,
        StockWarningService? stockWarnings = null,
        IToastService? toast = null,
        IVenueAgentPrint? venueAgentPrint = null,
        IServerWaitBudget? serverWaitBudget = null)
    {
        _catalogProvider = catalogProvider;
        _orderService = orderService;
        _tableLayout = tableLayout;
        _modifierService = modifierService;
        _measurementUnitService = measurementUnitService;
        _discountCards = discountCards;
        _discount = discount;
        _clientPicker = clientPicker;
        _modules = modules;
        _profile = profile;
        _localization = localization;
        _config = config;
        _navigator = navigator;
        _ui = ui;
        _localPrint = localPrint;
        _outbox = outbox;
        _localOrderNumbers = localOrderNumbers;
        _draftStore = draftStore;
        _organizationService = organizationService;
        _stockWarnings = stockWarnings;
        _toast = toast;
        _venueAgentPrint = venueAgentPrint;
        _serverWaitBudget = serverWaitBudget;
    }

    public bool IsMenuView => View == OrderEntryView.Menu;
    public bool IsCheckView => View == OrderEntryView.Check;
    public bool IsSearchView => View == OrderEntryView.Search;

    public bool IsHeaderVisible => !IsSplitLayout;
    public bool IsCatalogPaneVisible => IsSplitLayout || !IsCheckView;
    /// <summary>
    /// In a split layout the menu panel is hidden only while search is shown. In a single pane it
    /// follows the menu view.
    /// </summary>
    public bool IsMenuPanelVisible => IsSplitLayout ? !IsSearchView : IsMenuView;
    public bool IsCheckPanelVisible => IsSplitLayout || IsCheckView;
    public bool IsSearchPanelVisible => !IsSplitLayout && IsSearchView;
    public bool IsViewSwitchVisible => !IsSplitLayout;
    public bool IsInlineSearchVisible => IsSplitLayout;

    private ObservableCollection<CatalogSectionCard> _sections = [];
    public ObservableCollection<CatalogSectionCard> Sections
    {
        get => _sections;
        private set { _sections = value; OnPropertyChanged(); }
    }

    private ResettableObservableCollection<CatalogItemRow> _items = new();
    public ResettableObservableCollection<CatalogItemRow> Items
    {
        get => _items;
        private set
        {
            _items = value;
            OnPropertyChanged();
            // The three views read Items, so they are notified whenever the collection is
            // replaced.
            OnPropertyChanged(nameof(ListItems));
            OnPropertyChanged(nameof(GridItems));
            OnPropertyChanged(nameof(SearchItems));
        }
    }
    /// <summary>
    /// Hidden item lists get null instead of the collection, so only the visible list stays bound
    /// to Items.
    /// </summary>
    public ObservableCollection<CatalogItemRow>? ListItems => IsItemListVisible ? Items : null;
    public ObservableCollection<CatalogItemRow>? GridItems => IsItemGridVisible ? Items : null;
    public ObservableCollection<CatalogItemRow>? SearchItems => IsSearchPanelVisible ? Items : null;
    public ObservableCollection<OrderCheckLine> Lines { get; } = [];

    private List<CategoryWithItemsDto> _categories = new();

    private AlcoholCategoryLookup? _alcoholLookup;
    /// <summary>
    /// The lookup is built from the loaded items on first use and then reused.
    /// </summary>
    private AlcoholCategoryLookup AlcoholLookup => _alcoholLookup ??= AlcoholCategoryLookup.FromItems(
        _categories.SelectMany(c => c.Items));

    private string _searchText = string.Empty;
    private bool _isCatalogLoading = true; // start "loading" so the empty state below doesn't flash before load
    public bool HasSearchText => !string.IsNullOrEmpty(SearchText);

    [RelayCommand]
    private void ClearSearch() => SearchText = string.Empty;

    private bool IsSearching => !string.IsNullOrWhiteSpace(SearchText);

    /// <summary>
    /// Ordering-view header ribbon visibility. Splits always keep it — the menu
    /// side needs the back button — but a single pane hides it while a search is
    /// active: the search field, close button and chips replace the ribbon then.
    /// </summary>
    public bool IsRibbonVisible =>
        (IsSplitLayout || !IsSearching) && _categories.Count > 0;

    public bool HasItemsHeader => !string.IsNullOrEmpty(ItemsHeader);

    public bool HasItems => Items.Count > 0;

    /// <summary>True when a search is active, something was loaded, but nothing matches — the
    /// items pane shows a "no results" message. A brand-new category (categories not yet loaded)
    /// is not a "no results" case.</summary>
    public bool NoSearchResults => !IsCatalogLoading && LoadError == null && _categories.Count > 0 && Items.Count == 0 && IsSearching;

    public bool HasLines => Lines.Count > 0;

    /// <summary>Open one line's swipe drawer and close the rest.</summary>
    public void OpenLineActions(OrderCheckLine line)
    {
        foreach (var l in Lines)
        {
            if (l != line) l.ActionsOpen = false;
        }
        line.ActionsOpen = true;
    }

    public void CloseLineActions()
    {
        foreach (var l in Lines) l.ActionsOpen = false;
    }

    private static bool IsOrderable(OfferItemDto i) => i.IsAvailable && i.Status == OfferItemStatus.Active;

    /// <summary>
    /// A subcategory is listed only when it is active and has at least one orderable item, ordered
    /// by DisplayOrder.
    /// </summary>
    private static IEnumerable<SubcategoryDto> ActiveSubs(CategoryWithItemsDto cat) =>
        cat.Subcategories
            .Where(s => s.IsActive && cat.Items.Any(i => i.SubcategoryId == s.Id && IsOrderable(i)))
            .OrderBy(s => s.DisplayOrder);

    private static bool HasSubs(CategoryWithItemsDto cat) => ActiveSubs(cat).Any();

    public void SelectSection(CatalogSectionCard card)
    {
        switch (card.Kind)
        {
            case SectionKind.Back:
                _selectedCategory = null; _selectedSubcategory = null;
                break;
            case SectionKind.Category:
                // The loaded category is preferred over the card's copy, falling back to the card
                // when the id is not found.
                var cat = _categories.FirstOrDefault(c => c.Id == card.Category!.Id) ?? card.Category!;
                if (HasSubs(cat))
                {
                    _selectedCategory = cat;
                    // If the category has items without a subcategory, no subcategory is
                    // preselected so those items stay reachable. Otherwise the first active
                    // subcategory opens.
                    var hasLoose = cat.Items.Any(i => i.SubcategoryId == null && IsOrderable(i));
                    _selectedSubcategory = hasLoose ? null : ActiveSubs(cat).FirstOrDefault();
                }
                else { _selectedCategory = _selectedCategory?.Id == cat.Id ? null : cat; _selectedSubcategory = null; }
                break;
            case SectionKind.Subcategory:
                var sub = _selectedCategory?.Subcategories.FirstOrDefault(s => s.Id == card.Subcategory!.Id)
                          ?? card.Subcategory!;
                // Tapping the selected subcategory again clears it and goes back to the category
                // level.
                _selectedSubcategory = _selectedSubcategory?.Id == sub.Id ? null : sub;
                break;
        }
        RebuildSections(); // refresh the back / current-label
        // Defer the items swap to the next frame so the tiles repaint their new
        // selected / de-selected state before the list is rebuilt. A newer selection
        // assigns a later _itemsAsked, so a stale deferred FillItems is dropped.
        var asked = ++_itemsAsked;
        // The deferral hook is read once, so this request uses a single path even if the property
        // changes.
        var defer = DeferToNextFrame;

        // Outside a search, mark the current items stale and clear the header
        // until the rebuilt list lands.
        if (!IsSearching && Items.Count > 0)
        {
            AreItemsStale = true;
            ItemsHeader = null;
        }

        if (defer is null)
        {
            _ = FillItems(asked);
        }
        else
        {
            defer(() =>
            {
                _ = FillItems(asked);
            });
        }
    }

    /// <summary>Runs a continuation on the next UI frame. Default `null` runs it
    /// inline.</summary>
    public Action<Action>? DeferToNextFrame { get; set; }
}
