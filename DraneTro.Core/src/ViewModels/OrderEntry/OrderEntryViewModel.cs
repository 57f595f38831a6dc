using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Printer;
using DraneTro.Contracts.TMS;
using DraneTro.Core.Ordering;
using DraneTro.Core.ViewModels.Crm;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class OrderEntryViewModel : ObservableObject
{
    /// <summary>
    /// The ribbon's current category and subcategory. A subcategory without a category is not
    /// meaningful here.
    /// </summary>
    private CategoryWithItemsDto? _selectedCategory;
    private SubcategoryDto? _selectedSubcategory;

    /// <summary>
    /// A counter for item page requests. A load whose number no longer matches is stale and must
    /// not replace the current items.
    /// </summary>
    private int _itemsAsked;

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

    /// <summary>
    /// These flags record whether the order type list and table rooms were already shown, so they
    /// are not rebuilt each time the pickers open.
    /// </summary>
    private bool _orderTypesShown;
    private bool _tableRoomsShown;

    // The guest line's state: the count, whether the operator touched it yet
    // (the flow default never overwrites a pick after that), and the seeding
    // guard — the ClientPickerViewModel guests' pull-back between composition
    // moves the value through the setter, which would mark it touched.
    /// <summary>
    /// The party the guest count belongs to. A count seeded for a different party must not carry
    /// over to this one.
    /// </summary>
    private Guid _guestPartyId = Guid.NewGuid();
    private bool _guestsTouched;
    private bool _seedingGuests;

    /// <summary>
    /// The full order-level modifier list. The picker's search filters this list instead of
    /// reloading it.
    /// </summary>
    private readonly List<CheckModifierRow> _allCheckModifiers = [];

    /// <summary>
    /// The draft's owner id. Once _draftOwnerFixed is set, the owner is not reassigned.
    /// _draftLoaded keeps the draft from being restored twice. _checkSent marks that the check has
    /// already been submitted.
    /// </summary>
    private Guid? _draftOwner;
    private bool _draftOwnerFixed;
    private bool _draftLoaded;
    private bool _checkSent;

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

    private Guid _renamingTabId;

    private Guid? _selectedTableId;
    private string? _selectedTableName;
    /// <summary>
    /// A fingerprint of the last room list used for the table picker. While it matches, the shown
    /// rooms are not rebuilt.
    /// </summary>
    private string? _tableRoomsFingerprint;

    /// <summary>
    /// Drafts held per order id for prechecks and for abandoned orders. _settlingAbandoned is the
    /// single task that resolves the abandoned ones, so two passes do not overlap.
    /// </summary>
    private readonly Dictionary<Guid, OrderDraftPrecheck> _precheckOrders = [];
    private PrecheckOrderBook? _checkOrders;
    private readonly Dictionary<Guid, OrderDraftAbandoned> _abandonedOrders = [];
    private List<OrderDraftForeign>? _carriedLeftovers;
    private Task? _settlingAbandoned;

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
    private (Guid Orderid, LocallyPrintedDocuments Printed)? _kitchenPrinted;
    private OrderDto? _payingOrder;
    private Guid _payingTabId;
    /// <summary>
    /// The pending lookup for a restored order's release. Callers await this one task instead of
    /// starting another.
    /// </summary>
    private Task<ReleaseOutcome>? _restoredOrderLookup;
    private (Guid OrderId, Guid TabId)? _unreleased;
    private Guid? _restoredPendingOrderId;
    private IReadOnlyList<MeasurementUnitDto>? _units;

    /// <summary>
    /// Section card edge lengths in device-independent units, regular and narrow.
    /// </summary>
    internal const double SectionCardSize = 112d;
    internal const double SectionCardSizeNarrow = 96d;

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
    private bool _syncingDeliveryFee;
    /// <summary>
    /// Fees the operator waived. These are not added back when the delivery fee is synced.
    /// </summary>
    private readonly HashSet<TillDeliveryFee> _waivedDeliveryFees = [];

    private OfferItemDto? _manualPriceItem;
    private OfferItemDto? _customizerItem;
    private OrderCheckLine? _manageLine;
    private readonly List<ModifierDto> _manageApplied = [];
    private readonly List<ManageModifierRow> _manageAllRows = [];
    /// <summary>
    /// Bumped each time the modifier manager opens. A load started for an earlier session is
    /// ignored.
    /// </summary>
    private int _manageSession;
    private ManageGroupRow? _managePickerGroup;
}
