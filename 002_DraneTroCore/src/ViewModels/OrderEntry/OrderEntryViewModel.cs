using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Api.Services;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Printer;
using DraneTro.Contracts.Tills.Discounts;
using DraneTro.Contracts.TMS;
using DraneTro.Core.ApiHost;
using DraneTro.Core.Helpers;
using DraneTro.Core.Navigation;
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
    /// <summary>
    /// Remembered row order per tab, keyed by tab id. The host check's order is held apart in
    /// _hostRowOrder, so clearing this dictionary leaves the host's order in place.
    /// </summary>
    private readonly Dictionary<Guid, CheckRowOrder> _tabRowOrders = [];
    private CheckRowOrder? _hostRowOrder;
    /// <summary>
    /// One separator row per course id. Reusing the same instance keeps the check list from losing
    /// its place when lines are regrouped.
    /// </summary>
    private readonly Dictionary<Guid, CourseSeparatorRow> _separatorRows = [];
    /// <summary>
    /// Records when a reorder gesture began, so later logic can judge the gesture by its elapsed
    /// time.
    /// </summary>
    private DateTime _reorderBegunAt;

    private ICatalogProvider _catalogProvider;
    private OrderService _orderService;
    private TmsLayoutCache _tmsLayoutCache;
    private ModifierService _modifierService;
    private MeasurementUnitService _measurementUnitService;
    private DiscountCardCache _discountCardCache;
    private PaymentViewModel _payment;
    private ClientPickerViewModel _clientPicker;
    private ModuleService _modules;
    private IProfileService _profile;
    private ILocalizationService _localization;
    private IConfigService _config;
    private IOrderEntryNavigator _navigator;
    private IUiThread _uiThread;
    private ILocalPrintService _localPrint;
    private IOrderOutbox _outbox;
    private ILocalOrderNumbers _localOrderNumbers;
    private IOrderDraftStore _draftStore;
    private OrganizationService _organizationService;
    private StockWarningService _stockWarnings;
    private IToastService _toast;
    private IVenueAgentPrint _venueAgentPrint;
    private IServerWaitBudget _serverWaitBudget;

    /// <summary>
    /// Which pane the phone layout shows. Every visibility flag that depends on it is re-notified
    /// here, so a new flag must be added to this list or bindings to it stay stale.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsMenuView), nameof(IsCheckView), nameof(IsSearchView),
        nameof(IsCatalogPaneVisible), nameof(IsMenuPanelVisible), nameof(IsCheckPanelVisible),
        nameof(IsSearchPanelVisible), nameof(SearchItems))]
    private OrderEntryView _view = OrderEntryView.Menu;

    /// <summary>
    /// The split layout changes nearly every visibility and item-source property at once.
    /// ListItems, GridItems and SearchItems are listed because they switch between panes along with
    /// the layout.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsCatalogPaneVisible), nameof(IsMenuPanelVisible),
        nameof(IsCheckPanelVisible), nameof(IsSearchPanelVisible), nameof(IsViewSwitchVisible),
        nameof(IsInlineSearchVisible), nameof(ShowDeliveryClientAddress), nameof(IsFieldsBarVisible),
        nameof(IsPreviewPagerBarVisible), nameof(HasPreviewPager), nameof(IsRibbonVisible),
        nameof(IsTableDropdownOpen), nameof(IsTableSheetOpen), nameof(IsOrderTypeDropdownOpen),
        nameof(IsOrderTypeSheetOpen), nameof(IsSelectDropdownOpen), nameof(IsItemGridVisible), nameof(ListItems),
        nameof(GridItems), nameof(SearchItems), nameof(IsItemListVisible),
        nameof(IsHeaderVisible))]
    private bool _isSplitLayout;

    private ObservableCollection<CatalogSectionCard> _sections = [];

    // The current page's tile mirrors — see CatalogItemRow.cs's file comment,
    // and the Reset comment: the grids hit-test the frame itself and see no
    // signal, so the tree is rebuilt rather than shrunk.
    private ResettableObservableCollection<CatalogItemRow> _items = new();

    // Every category, loaded once for the device (see LoadCatalogAsync) — the
    // ribbon is its top level, cuts fill somewhere within the walk, and the
    // search filters the same list.
    private readonly List<CategoryWithItemsDto> _categories = [];

    /// <summary>
    /// Built from the loaded categories. It lets alcohol items be identified without walking the
    /// tree again.
    /// </summary>
    private AlcoholCategoryLookup _alcoholLookup;

    /// <summary>
    /// The ribbon's current category and subcategory. A subcategory without a category is not
    /// meaningful here.
    /// </summary>
    private CategoryWithItemsDto? _selectedCategory;
    private SubcategoryDto? _selectedSubcategory;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(NoSearchResults), nameof(IsRibbonVisible),
        nameof(HasSearchText))]
    private string? _searchText;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasItemsHeader))]
    private string? _itemsHeader;
    /// <summary>
    /// A counter for item page requests. A load whose number no longer matches is stale and must
    /// not replace the current items.
    /// </summary>
    private int _itemsAsked;

    [ObservableProperty]
    private bool _areItemsStale;

    /// <summary>
    /// Check loading and emptiness depend on this flag as well as on IsCheckPending, so both are
    /// notified.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsCatalogEmpty), nameof(IsCheckLoading), nameof(IsCheckEmpty))]
    private bool _isCatalogLoading;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsCheckLoading), nameof(IsCheckEmpty))]
    private bool _isCheckPending;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsCatalogEmpty))]
    private string? _loadError;

    [ObservableProperty]
    private bool _discountPickerOpen;

    [ObservableProperty]
    private bool _clientPickerOpen;

    // Each tab's client, live across sub-check navigation — an o.2 answer
    // lands on o, and a hosted tab owns its own (see Crm.cs's file comment,
    // the PaymentViewModel dictionary's comment, and REFACTOR.md's "each
    // payment carries the client of its own check").
    private readonly Dictionary<Guid, OrderClientSelection> _tabClients = [];
    /// <summary>
    /// Ensures the client picker's events are attached once. Attaching them again would run each
    /// handler twice per answer.
    /// </summary>
    private bool _clientPickerHooked;
    /// <summary>
    /// Bumped for each client search. A result that comes back with an older number is dropped.
    /// </summary>
    private int _clientSearchGeneration;
    private bool _clientPickerOpenedWithClient;

    private OrderType _selectedOrderType;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsOrderTypeDropdownOpen), nameof(IsOrderTypeSheetOpen),
        nameof(IsSelectDropdownOpen), nameof(ShownOrderTypes))]
    private bool _orderTypePickerOpen;
    /// <summary>
    /// These flags record whether the order type list and table rooms were already shown, so they
    /// are not rebuilt each time the pickers open.
    /// </summary>
    private bool _orderTypesShown;
    private bool _tableRoomsShown;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsSummaryVisible))]
    private bool _isHeightSqueezed;

    [ObservableProperty]
    private string? _tableNumberText;

    [ObservableProperty]
    private string? _pagerText;

    // The guest line's state: the count, whether the operator touched it yet
    // (the flow default never overwrites a pick after that), and the seeding
    // guard — the ClientPickerViewModel guests' pull-back between composition
    // moves the value through the setter, which would mark it touched.
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(StepCheckGuestsDownCommand), nameof(StepCheckGuestsUpCommand))]
    private string? _checkGuestsText;
    /// <summary>
    /// The party the guest count belongs to. A count seeded for a different party must not carry
    /// over to this one.
    /// </summary>
    private Guid _guestPartyId;
    private bool _guestsTouched;
    private bool _seedingGuests;

    [ObservableProperty]
    private bool _readyByEnabled;

    [ObservableProperty]
    private bool _readyByIsRelative;

    [ObservableProperty]
    private TimeSpan _readyByTime;

    [ObservableProperty]
    private int _readyByMinutes;

    // The totals row's more — every secondary full-order action (Delivery,
    // Discount, Note, Remove modifier, Void) in one dismissable popover; Pay
    // keeps the bar's own high-frequency slot. Never tied to the selection
    // (unlike the item-scoped sheet it replaces): the popover is dismissed
    // (ToggleMore / an outside tap) before an action it launches opens its own
    // surface, so the two never coexist. The second — order-level — sense of
    // 'modifier', wholly unlike the per-line edit modifiers the normal
    // customizer seeds for the line STEP's chips.
    [ObservableProperty]
    private bool _moreMenuOpen;
    /// <summary>
    /// The full order-level modifier list. The picker's search filters this list instead of
    /// reloading it.
    /// </summary>
    private readonly List<CheckModifierRow> _allCheckModifiers = [];

    // The order-level modifier roster, loaded once when the picker first
    // opens (the catalogue snapshot's own cost profile — any assigned
    // printers, loaded on top alongside it). Empty after a failure, so the
    // empty-state copy reflects reality.
    [ObservableProperty]
    private bool _checkModPickerOpen;

    /// <summary>
    /// Loading, error and search each feed NoCheckModResults. This keeps the empty-results copy
    /// from showing while the list is still loading or has failed.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(NoCheckModResults))]
    private bool _checkModPickerLoading;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(NoCheckModResults))]
    private string? _checkModPickerError;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(NoCheckModResults))]
    private string? _checkModSearch;

    /// <summary>
    /// The draft's owner id. Once _draftOwnerFixed is set, the owner is not reassigned.
    /// _draftLoaded keeps the draft from being restored twice. _checkSent marks that the check has
    /// already been submitted.
    /// </summary>
    private Guid? _draftOwner;
    private bool _draftOwnerFixed;
    private bool _draftLoaded;
    private bool _checkSent;

    /// <summary>
    /// Preview mode turns off editing and turns on the preview affordances. The dependent list
    /// covers both sides, so any new mode-sensitive property belongs in it.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanApply), nameof(CanPay), nameof(IsApplyVisible),
        nameof(IsPayVisible), nameof(IsMoreVisible), nameof(PreviewExitLabel),
        nameof(IsLineListVisible), nameof(IsSelectorsBarVisible), nameof(IsPreviewSelectorsVisible),
        nameof(IsDeliveryClientVisible), nameof(IsPagerVisible), nameof(IsFieldsBarVisible),
        nameof(IsPreviewPagerBarVisible), nameof(IsTabAddVisible), nameof(PreviewTableLabel),
        nameof(PreviewPagerLabel), nameof(HasPreviewPager), nameof(CanAddCourse))]
    private bool _isPreviewMode;
    private Guid _previewTabId;
    private Guid? _previewOrderId;
    private OrderDto? _previewOrder;
    /// <summary>
    /// Bumped on each preview load. An older load that completes late must not overwrite the
    /// preview that is now shown.
    /// </summary>
    private int _previewGeneration;
    private bool _deliveringPreviewItem;
    private ObservableCollection<PreviewItemRow> _previewItems = [];
    private bool _detached;
    private bool _exitingPreview;
    private Guid _activeTabId;
    /// <summary>
    /// Lines per tab, keyed by tab id, while switching between sub-checks. _activeTabId selects
    /// which list is live.
    /// </summary>
    private readonly Dictionary<Guid, List<OrderCheckLine>> _tabLines = [];

    [ObservableProperty]
    private bool _tabRenameOpen;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(ConfirmTabRenameCommand))]
    [NotifyPropertyChangedFor(nameof(CanConfirmTabRename))]
    private string? _tabRenameText;
    private Guid _renamingTabId;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsTableDropdownOpen), nameof(IsTableSheetOpen),
        nameof(IsSelectDropdownOpen), nameof(ShownTableRooms))]
    private bool _tablePickerOpen;
    private Guid? _selectedTableId;
    private string? _selectedTableName;
    /// <summary>
    /// A fingerprint of the last room list used for the table picker. While it matches, the shown
    /// rooms are not rebuilt.
    /// </summary>
    private string? _tableRoomsFingerprint;

    /// <summary>
    /// An in-flight submit disables apply, pay and adding courses. This stops a second submission
    /// of the same check.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanApply), nameof(CanPay), nameof(CanAddCourse))]
    private bool _isSubmitting;

    [ObservableProperty]
    private string? _submitError;

    [ObservableProperty]
    private string? _submitNotice;

    /// <summary>
    /// Drafts held per order id for prechecks and for abandoned orders. _settlingAbandoned is the
    /// single task that resolves the abandoned ones, so two passes do not overlap.
    /// </summary>
    private readonly Dictionary<Guid, OrderDraftPrecheck> _precheckOrders = [];
    private PrecheckOrderBook? _checkOrders;
    private readonly Dictionary<Guid, OrderDraftAbandoned> _abandonedOrders = [];
    private List<OrderDraftForeign>? _carriedLeftovers;
    private Task? _settlingAbandoned;

    [ObservableProperty]
    private bool _courierTenderPickerOpen;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsCourierCashOutline))]
    private bool _isCourierCashOffered;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsCourierCardOutline))]
    private bool _isCourierCardOffered;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsCourierCashOutline))]
    private bool _isCourierCashPreselected;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsCourierCardOutline))]
    private bool _isCourierCardPreselected;

    /// <summary>
    /// The current courier tender, plus the last one chosen, which can be offered again when the
    /// picker reopens.
    /// </summary>
    private OnlinePaymentChoice? _courierTender;
    private OnlinePaymentChoice? _lastCourierTender;
    /// <summary>
    /// Which tab's kitchen documents were printed locally, paired with what was printed. This lets
    /// a reprint for the same tab be told apart from a print for a new tab.
    /// </summary>
    private (Guid, LocallyPrintedDocuments)? _kitchenPrinted;
    private OrderDto? _payingOrder;
    private Guid _payingTabId;
    /// <summary>
    /// The pending lookup for a restored order's release. Callers await this one task instead of
    /// starting another.
    /// </summary>
    private Task<ReleaseOutcome>? _restoredOrderLookup;
    private (Guid, Guid)? _unreleased;
    private Guid? _restoredPendingOrderId;
    private IReadOnlyList<MeasurementUnitDto>? _units;

    /// <summary>
    /// Section card edge lengths in device-independent units, regular and narrow.
    /// </summary>
    internal const double SectionCardSize = 112d;
    internal const double SectionCardSizeNarrow = 96d;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsListMode), nameof(IsCardsMode), nameof(IsItemListVisible),
        nameof(IsItemGridVisible), nameof(ListItems), nameof(GridItems))]
    private MenuViewMode _menuViewMode;
    private bool _catalogReady;
    private int _initGeneration;
    /// <summary>
    /// The init generation the catalogue was last refreshed for. It is compared with
    /// _initGeneration to skip a duplicate refresh.
    /// </summary>
    private int _catalogRefreshedFor;
    private IReadOnlyList<FloorPlanDto>? _floorPlans;

    /// <summary>
    /// Ids of the check lines that are delivery fees, so they can be told apart from ordinary
    /// items. _syncingDeliveryFee guards against re-entry while those lines are being updated.
    /// </summary>
    private readonly HashSet<Guid> _deliveryFeeLineIds = [];
    private bool _hostDeliveryFeeSet;
    private TillDeliveryFee? _hostDeliveryFee;
    private bool _syncingDeliveryFee;
    /// <summary>
    /// Fees the operator waived. These are not added back when the delivery fee is synced.
    /// </summary>
    private readonly HashSet<TillDeliveryFee> _waivedDeliveryFees = [];

    private OfferItemDto? _manualPriceItem;

    [ObservableProperty]
    private bool _manualPriceOpen;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(ConfirmManualPriceCommand))]
    [NotifyPropertyChangedFor(nameof(CanConfirmManualPrice))]
    private string? _manualPriceText;

    [ObservableProperty]
    private bool _customizerVisible;

    [ObservableProperty]
    private string? _customizerTitle;

    [ObservableProperty]
    private bool _customizerOnVariants;

    [ObservableProperty]
    private int _customizerStep;
    private OfferItemDto? _customizerItem;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ManageModsShown))]
    private bool _manageModsOpen;

    [ObservableProperty]
    private bool _manageModsLoading;

    [ObservableProperty]
    private string? _manageModsError;

    [ObservableProperty]
    private string? _manageSearch;
    private OrderCheckLine? _manageLine;
    private readonly List<ModifierDto> _manageApplied = [];
    private readonly List<ManageModifierRow> _manageAllRows = [];
    /// <summary>
    /// Bumped each time the modifier manager opens. A load started for an earlier session is
    /// ignored.
    /// </summary>
    private int _manageSession;
    private ManageGroupRow? _managePickerGroup;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsNoteDialogOpen))]
    private OrderCheckLine? _noteLine;

    [ObservableProperty]
    private string? _noteDraft;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsRemoveLineConfirmOpen), nameof(RemoveLineName))]
    private OrderCheckLine? _pendingRemoveLine;
}
