/*
 * Holds the client's view of which feature modules and organization settings are in force. A
 * resolved key/value list is fetched through SettingsService, or restored from an
 * IModuleSettingsCache snapshot when the fetch fails. Apply is the one parse path: it turns the
 * module flags back on, walks every key, then re-imposes any known subscription mask, so a module
 * missing from the plan stays off whatever the settings say. Subscription and organization data
 * load separately, each behind its own one-permit semaphore, and a generation counter bumped on
 * logout or Reset makes subscription replies that land afterwards get dropped. Setters change one
 * value and raise StateChanged so listeners can redraw. Language has extra bookkeeping: a pick
 * made during a fetch wins over the fetched value, and a pick the server rejected is held on the
 * device.
 */
using System.Globalization;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Billing;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Reports;
using DraneTro.Core.Formatting;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.ViewModels;

namespace DraneTro.Core.Services.Modules;

/// <summary>
/// The mutable state is shared across async calls. Only the subscription and organization loads are
/// serialized by semaphores. Settings loads instead share one task through _inFlightLoad, and
/// EnsureLoadedAsync relies on _loaded being set before the fetch's first await.
/// </summary>
public class ModuleService
{
    /// <summary>
    /// Persists the last settings list, currency, country code and adult age. ApplyCached and
    /// LoadOrgAsync read it, and SaveSnapshot writes it.
    /// </summary>
    private readonly IModuleSettingsCache cache;
    private readonly IProfileService _profile;
    /// <summary>
    /// The login state seen at the last profile change. It lets the handler react only to the edge
    /// from logged in to logged out.
    /// </summary>
    private bool _wasLoggedIn;

    /// <summary>
    /// After a second consecutive subscription failure, fetches are skipped for this long. For
    /// example, the first failure leaves retries open; a second failure at time t blocks calls
    /// until t plus 30 seconds.
    /// </summary>
    private static readonly TimeSpan SubscriptionRetryBackoff = TimeSpan.FromSeconds(30);

    public ModuleService(IModuleSettingsCache cache, IProfileService profile)
    {
        this.cache = cache;
        _profile = profile;
        // Captured here so that the first StateChanged from the profile compares against the real
        // starting state rather than false.
        _wasLoggedIn = profile.IsLoggedIn;

        // Only a true-to-false transition drops gating. Logging in, or a change that keeps the
        // user logged in, just updates _wasLoggedIn, so the subscription mask from one session
        // cannot outlive a logout.
        profile.StateChanged += () =>
        {
            var isLoggedIn = profile.IsLoggedIn;
            if (_wasLoggedIn && !isLoggedIn)
            {
                DropModuleGating();
            }
            _wasLoggedIn = isLoggedIn;
        };
    }

    /// <summary>
    /// Removes subscription gating but keeps the other settings. Bumping the generation makes an
    /// EnsureSubscriptionLoadedAsync still awaiting its GET discard the reply. Retry state is
    /// cleared. Setting _loaded to false makes the next EnsureLoadedAsync fetch again. Unlike
    /// Reset, organization data, language and non-module settings survive.
    /// </summary>
    private void DropModuleGating()
    {
        _gatingGeneration++;
        _subscriptionRetryAfter = DateTimeOffset.MinValue;
        _subscriptionFailures = 0;

        _loaded = false;
        _subscriptionLoaded = false;
        _subscriptionMask = null;
        _subscriptionOrgId = null;
        // The mask must be nulled before this call. Apply ends by re-applying a non-null mask, so
        // running it first would put the old plan's restrictions straight back. With the mask
        // gone, module flags return to what the settings alone say.
        Apply(_lastSettings);

        StateChanged?.Invoke();
    }

    /// <summary>
    /// Raised synchronously by settings fetches, cache restores, a successful subscription load,
    /// the logout gating drop, Reset and most setters. SetCompanyPrimaryColor and the courier and
    /// queue-view save methods raise nothing.
    /// </summary>
    public event Action? StateChanged;

    /// <summary>
    /// Null means unknown, and AdultAge then reads 18. It is filled from the organization, the
    /// cache or SetAdultAge.
    /// </summary>
    private int? _adultAge;
    /// <summary>
    /// A language picked on this device. Apply uses it in place of the fetched "language" value
    /// until a server write succeeds, a refresh drops it, or another user loads.
    /// </summary>
    private string? _localLanguage;
    /// <summary>
    /// Incremented by each user language change. FetchAndApplyAsync compares it before and after
    /// its await to detect a pick made while the fetch was running.
    /// </summary>
    private int _languageChanges;

    // True once a default order type was stored — until then the fallback type applies.
    private bool _orderTypeDefaultStored;

    /// <summary>
    /// Returned by DefaultOrderType once a default was stored or the order-type selector is on.
    /// Apply replaces it only with a defined enum member.
    /// </summary>
    private OrderType _orderTypeDefault = OrderType.TakeOut;

    // Null = no setting, fall back to the country default (see IsAlcoholCategoriesEnabled).
    private bool? _alcoholCategoriesSetting;

    // Plain bool, unset false — catalog browsing shows the strength only while alcohol categories are on.
    private bool _alcoholStrengthInCatalog;

    /// <summary>
    /// Both Apply and SetDeviceRestrictedMask clear this flag, so ManageDevices never ends up in
    /// DeviceRestrictedMask.
    /// </summary>
    public const Permission NeverRestrictable = Permission.ManageDevices;

    /// <summary>
    /// Serializes EnsureOrgLoadedAsync; callers check _orgLoaded both before and after entering.
    /// </summary>
    private readonly SemaphoreSlim _orgGate = new(1, 1);
    /// <summary>
    /// Serializes the subscription fetch. The loaded and retry checks are repeated inside it.
    /// </summary>
    private readonly SemaphoreSlim _subscriptionGate = new(1, 1);
    /// <summary>
    /// Set to true before the fetch starts, not after it succeeds. A second EnsureLoadedAsync
    /// caller therefore waits on the running task instead of starting another. A failed fetch still
    /// counts as loaded for that user; the cached snapshot is used instead.
    /// </summary>
    private bool _loaded;
    /// <summary>
    /// The user the loaded state belongs to. A different current user, including null for none,
    /// makes EnsureLoadedAsync fetch again and drops any held language.
    /// </summary>
    private Guid? _loadedForUserId;
    /// <summary>
    /// True only after a successful organization fetch. The cache fallback leaves it false, so the
    /// next EnsureOrgLoadedAsync tries again.
    /// </summary>
    private bool _orgLoaded;
    /// <summary>
    /// True after a successful subscription fetch, or after a 403 or 404 verdict for
    /// _subscriptionOrgId.
    /// </summary>
    private bool _subscriptionLoaded;
    /// <summary>
    /// Null means no plan is known: IsAllowedBySubscription allows everything and Apply skips
    /// gating.
    /// </summary>
    private Module? _subscriptionMask;
    /// <summary>
    /// The organization id the subscription verdict was cached for. Asking with another id, or with
    /// null after a non-null one, fetches again.
    /// </summary>
    private Guid? _subscriptionOrgId;
    /// <summary>
    /// MinValue means no wait is in force.
    /// </summary>
    private DateTimeOffset _subscriptionRetryAfter = DateTimeOffset.MinValue;
    /// <summary>
    /// Bumped by DropModuleGating and Reset. A fetch started under an older value is ignored on
    /// return.
    /// </summary>
    private int _gatingGeneration;
    /// <summary>
    /// Counts consecutive subscription failures. Success, logout and Reset set it back to zero.
    /// </summary>
    private int _subscriptionFailures;

    // In-flight load guard: concurrent callers share one fetch instead of
    // duplicating requests and racing state.
    private Task? _inFlightLoad;

    /// <summary>
    /// The list most recently passed to Apply. It is re-applied when gating drops on logout and
    /// saved by SaveSnapshot. RememberLanguage swaps in a new list rather than editing this one.
    /// </summary>
    private List<ResolvedSettingDto> _lastSettings = new();

    /// <summary>
    /// Module flags start on, so before any settings arrive every module counts as enabled. Apply
    /// sets them back to true before reading a payload.
    /// </summary>
    public bool IsOrdersEnabled { get; private set; } = true;

    public bool IsKdsEnabled { get; private set; } = true;

    public bool IsReservationEnabled { get; private set; } = true;

    public bool IsTablesEnabled { get; private set; } = true;

    public bool IsReportsEnabled { get; private set; } = true;

    public bool IsInventoryEnabled { get; private set; } = true;

    public bool IsCrmEnabled { get; private set; } = true;

    public bool IsDeliveryEnabled { get; private set; } = true;

    public bool IsInvoicingEnabled { get; private set; } = true;

    public bool IsOnlineOrderingEnabled { get; private set; } = true;

    public bool IsOnlineOrderSoundOn { get; private set; } = true;

    /// <summary>
    /// Stored exactly as received from "ui.onlineQueue.views" or SaveOnlineQueueViewsAsync; this
    /// class never parses it.
    /// </summary>
    public string? OnlineQueueViews { get; private set; }

    /// <summary>
    /// Apply falls back to Bike for a missing value or one that is not a defined member.
    /// </summary>
    public CourierTravelMode CourierTravelMode { get; private set; } = CourierTravelMode.Bike;

    /// <summary>
    /// Replaced on every Apply with OnlineOrderingSettingsJson.TryParse of the "online.ordering"
    /// value; null is passed when that key is absent. Reset sets it to null.
    /// </summary>
    public OnlineOrderingSettingsDto? OnlineOrderingSettings { get; private set; }

    public Guid? DeliveryFeeModifierId => OnlineOrderingSettings?.DeliveryFeeModifierId;

    /// <summary>
    /// Needs online ordering on and at least one zone. It is false when the settings or their Zones
    /// are null or empty.
    /// </summary>
    public bool HasDeliveryZones => IsOnlineOrderingEnabled && OnlineOrderingSettings?.Zones is { Count: > 0 };

    public bool IsStaffEnabled { get; private set; } = true;

    public bool IsWorkShiftsEnabled { get; private set; } = true;

    /// <summary>
    /// Apply accepts zero or more and ignores negative or unparsable values. SetOvertimeThreshold
    /// stores whatever it is given.
    /// </summary>
    public int OvertimeThresholdMinutes { get; private set; } = 60;

    public bool IsAutoLockEnabled { get; private set; } = true;

    /// <summary>
    /// Apply keeps any integer that parses. SetInactivityTimeout stores its argument as given.
    /// </summary>
    public int InactivityTimeoutSeconds { get; private set; } = 30;

    public bool IsTableNameUniqueGlobal { get; private set; }

    /// <summary>
    /// Only the value "12", compared case-insensitively, selects the 12-hour clock. Any other
    /// stored value keeps 24-hour.
    /// </summary>
    public bool Is24HourFormat { get; private set; } = true;

    /// <summary>
    /// Reservation times are in minutes. Apply keeps a parsed value only when it is above zero.
    /// Like the other non-module options, these are not reset at the start of Apply, so a payload
    /// without the key keeps the earlier value; only Reset restores the initializer.
    /// </summary>
    public int ResSlotMinMinutes { get; private set; } = 30;

    public int ResSlotMaxMinutes { get; private set; } = 120;

    public bool IsResSlotMaxEnabled { get; private set; }

    public int ResNoShowGraceMinutes { get; private set; } = 15;

    public int ResStartingSoonMinutes { get; private set; } = 15;

    public bool IsCatalogPreviewCards { get; private set; }

    public string? Currency { get; private set; }
    public string? CountryCode { get; private set; }
    /// <summary>
    /// Falls back to 18 while no adult age is known.
    /// </summary>
    public int AdultAge => _adultAge ?? 18;

    public string AdultAgeLabel => AdultAgePolicy.Label(AdultAge);

    /// <summary>
    /// Delegates to KsefScope.AppliesTo with the current country code, which is null until the
    /// organization or cache supplies one.
    /// </summary>
    public bool UsesKsef => KsefScope.AppliesTo(CountryCode);
    /// <summary>
    /// Set only from the organization fetch or SetCompanyPrimaryColor. It is not written to the
    /// cache and not cleared by Reset.
    /// </summary>
    public string? CompanyPrimaryColor { get; private set; }

    public bool IsOrgLoaded => _orgLoaded;

    /// <summary>
    /// The tax and order options below are set from their keys in Apply but not reset there. Their
    /// initial values apply until a payload or setter changes them, and again after Reset.
    /// </summary>
    public bool IsTaxEnabled { get; private set; } = true;

    public bool IsTaxInclusive { get; private set; } = true;

    public bool IsOrderTableEnabled { get; private set; }

    public bool IsOrderPagerEnabled { get; private set; }

    public bool IsOrderGuestsEnabled { get; private set; } = true;

    public bool IsOrderNipEnabled { get; private set; } = true;

    public bool IsOrderWidgetBarEnabled { get; private set; } = true;

    /// <summary>
    /// Comes from the held local language when one exists, otherwise from the trimmed "language"
    /// setting. It is null when neither gives a non-empty value.
    /// </summary>
    public string? Language { get; private set; }

    // True while the language choice is held on this device only — the server write failed.
    public bool IsLanguageLocalOnly { get; private set; }

    /// <summary>
    /// The QR menu strings are stored verbatim by Apply and by their setters; no check is made
    /// against known themes or languages.
    /// </summary>
    public string QrMenuDefaultTheme { get; private set; } = "dark";
    public string QrMenuLanguages { get; private set; } = "en";
    public string QrMenuDefaultLanguage { get; private set; } = "";
    public bool QrMenuShowAllergens { get; private set; } = true;
    public bool QrMenuShowAdultItems { get; private set; } = true;
    public bool OnlineShowAdultItems { get; private set; } = true;
    public bool QrMenuShowCalories { get; private set; } = true;
    public bool QrMenuShowPrepTime { get; private set; } = true;

    /// <summary>
    /// Raised after StateChanged when a fetch or a cache restore leaves a non-null Language.
    /// </summary>
    public event Action<string>? LanguageResolved;
    public bool IsPreCheckBigNumberEnabled { get; private set; }
    public bool IsOrderMultiCheckEnabled { get; private set; }
    public bool IsOrderCoursesEnabled { get; private set; }
    public bool IsOrderSplitReceiptEnabled { get; private set; }

    public bool IsKdsCookLogoutPinRequired { get; private set; }

    public bool IsOrderRequirePaymentFirst { get; private set; }

    public bool IsOrderReadyByEnabled { get; private set; }

    public bool IsKdsOutputPrinterEnabled { get; private set; } = true;

    public bool IsOrderTypeEnabled { get; private set; }

    /// <summary>
    /// A stored default wins, and so does the TakeOut initializer while the selector is on.
    /// Otherwise the result is DineIn. For example, fresh state with the selector off gives DineIn;
    /// selector on with nothing stored gives TakeOut.
    /// </summary>
    public OrderType DefaultOrderType => _orderTypeDefaultStored || IsOrderTypeEnabled
        ? _orderTypeDefault
        : OrderType.DineIn;

    /// <summary>
    /// Worked out by OrderTypeFilter.Offered from the online ordering flag and EnabledOrderTypes.
    /// That set is null when no list was stored or none of it parsed.
    /// </summary>
    public IReadOnlyList<OrderType> OfferedOrderTypes =>
        OrderTypeFilter.Offered(IsOnlineOrderingEnabled, EnabledOrderTypes);

    public OrderType UsableDefaultOrderType => UsableOrderType(DefaultOrderType);

    /// <summary>
    /// With the selector off, a type that joins the online queue is swapped for SelectorOffType.
    /// The check runs both before and after filtering, because OrderTypeFilter.UsableDefault may
    /// itself substitute such a type. With the selector on, the filtered type is returned
    /// unchanged.
    /// </summary>
    public OrderType UsableOrderType(OrderType chosen)
    {
        if (!IsOrderTypeEnabled && OrderTypeRules.JoinsOnlineQueue(chosen))
            return SelectorOffType;

        var usable = OrderTypeFilter.UsableDefault(chosen, IsOnlineOrderingEnabled, EnabledOrderTypes);

        if (!IsOrderTypeEnabled && OrderTypeRules.JoinsOnlineQueue(usable))
            return SelectorOffType;

        return usable;
    }

    /// <summary>
    /// DineIn unless TakeOut is offered and DineIn is not. For example, offered TakeOut and
    /// Delivery gives TakeOut; offered Delivery alone gives DineIn; offered DineIn and TakeOut
    /// gives DineIn.
    /// </summary>
    public OrderType SelectorOffType =>
        OfferedOrderTypes.Contains(OrderType.DineIn) || !OfferedOrderTypes.Contains(OrderType.TakeOut)
            ? OrderType.DineIn
            : OrderType.TakeOut;

    public IReadOnlySet<OrderType>? EnabledOrderTypes { get; private set; }

    /// <summary>
    /// Defaults to cash and card. Apply replaces it only with a non-empty parsed list that has the
    /// on-delivery methods removed. SetEnabledPaymentMethods stores any set, even an empty one.
    /// </summary>
    public HashSet<PaymentMethod> EnabledPaymentMethods { get; private set; } =
        new HashSet<PaymentMethod> { PaymentMethod.Cash, PaymentMethod.CreditCard };

    /// <summary>
    /// In Apply the overpay modifier fields fall back independently: an id that does not parse
    /// becomes null, a blank name becomes null, and a rate that does not parse becomes 0.
    /// </summary>
    public bool IsOrderOverpayEnabled { get; private set; }
    public Guid? OverpayModifierId { get; private set; }
    public string? OverpayModifierName { get; private set; }
    public Guid? OverpayModifierTaxId { get; private set; }
    public decimal OverpayModifierTaxRate { get; private set; }

    /// <summary>
    /// Apply keeps only positive parsed amounts. SetNipMaxAmount turns non-positive input back into
    /// 450.
    /// </summary>
    public decimal NipMaxAmount { get; private set; } = 450m;

    /// <summary>
    /// Either null or a value above 0 and at most 100; both Apply and the setter reject anything
    /// else as null.
    /// </summary>
    public decimal? TargetFoodCostPercent { get; private set; }

    // The stored setting wins; without one the country's default applies.
    public bool IsAlcoholCategoriesEnabled => _alcoholCategoriesSetting ?? Countries.HasAlcoholPermitCategories(CountryCode);

    /// <summary>
    /// The raw nullable value, so an editor can tell "not set" apart from an explicit choice.
    /// </summary>
    public bool? AlcoholCategoriesSetting => _alcoholCategoriesSetting;

    // Catalog browsing shows item alcohol strength; always off while alcohol categories are disabled.
    public bool IsAlcoholStrengthShownInCatalog => IsAlcoholCategoriesEnabled && _alcoholStrengthInCatalog;

    // The raw stored value, whether or not alcohol categories are enabled.
    public bool AlcoholStrengthInCatalogSetting => _alcoholStrengthInCatalog;

    /// <summary>
    /// Only the exact text "true" (case-insensitive) turns this on, unlike module flags, where
    /// anything but "false" counts as on.
    /// </summary>
    public bool IsCrmAutoCreateCardEnabled { get; private set; }

    /// <summary>
    /// Kept within 0 to 100 inclusive by both Apply and SetCrmInitialDiscountPercent; out-of-range
    /// values become 0.
    /// </summary>
    public decimal CrmInitialDiscountPercent { get; private set; }

    /// <summary>
    /// A flags value that never contains NeverRestrictable: both setters clear it, and Reset and
    /// the initializer use None.
    /// </summary>
    public Permission DeviceRestrictedMask { get; private set; } = Permission.None;

    public AlcoholDeclarationProfile AlcoholDeclaration { get; private set; } = AlcoholDeclarationProfile.Empty;

    public bool IsDiscountsEnabled { get; private set; } = true;

    public bool IsAiToolsEnabled { get; private set; } = true;

    public bool IsPayrollEnabled { get; private set; } = true;

    public bool IsPlanningEnabled { get; private set; } = true;

    /// <summary>
    /// When state is already loaded for the current user, this only awaits any in-flight load so
    /// the caller sees finished state. Otherwise it starts EnsureCoreAsync and publishes the task.
    /// The finally clears the field only if it still holds this task, so a newer load published
    /// meanwhile is left in place.
    /// </summary>
    public async Task EnsureLoadedAsync(SettingsService settingsService)
    {
        var currentUserId = _profile.CurrentUser?.Id;
        if (_loaded && _loadedForUserId == currentUserId)
        {
            await WaitForInFlightLoadAsync();
            return;
        }

        // A second caller shares this fetch rather than issuing its own GET and
        // racing Apply with the caller's StateChanged handlers.
        var load = EnsureCoreAsync(settingsService, currentUserId);
        // EnsureCoreAsync has already set _loaded and _loadedForUserId before its first await, so
        // by now a concurrent caller takes the fast path and waits on this task.
        _inFlightLoad = load;
        try { await load; }
        finally { if (ReferenceEquals(_inFlightLoad, load)) _inFlightLoad = null; }
    }

    /// <summary>
    /// The held language must be checked before _loadedForUserId is overwritten, because that
    /// helper compares against the previous user. The cache is used only when the fetch did not
    /// apply anything.
    /// </summary>
    private async Task EnsureCoreAsync(SettingsService settingsService, Guid? currentUserId)
    {
        ForgetLocalLanguageUnlessFor(currentUserId);
        _loaded = true;
        _loadedForUserId = currentUserId;

        if (await FetchAndApplyAsync(settingsService))
            return;

        ApplyCached();
    }

    /// <summary>
    /// Reads the field once into a local, so a load that finishes and clears it mid-call cannot
    /// lead to awaiting null. With no load running it returns at once.
    /// </summary>
    private async Task WaitForInFlightLoadAsync()
    {
        var load = _inFlightLoad;
        if (load is null) return;
        try { await load; }
        catch (Exception) { /* the caller already has its state */ }
    }

    /// <summary>
    /// Always fetches, even when settings are loaded. The task is published like
    /// EnsureLoadedAsync's, so callers of that method wait on it. The result is true only when
    /// fetched settings were applied.
    /// </summary>
    public async Task<bool> RefreshAsync(SettingsService settingsService)
    {
        var refresh = RefreshCoreAsync(settingsService);
        _inFlightLoad = refresh;
        try { return await refresh; }
        finally { if (ReferenceEquals(_inFlightLoad, refresh)) _inFlightLoad = null; }
    }

    /// <summary>
    /// hadLoaded is read before _loaded is overwritten. On failure the cache is applied only when
    /// nothing had been loaded for this user; otherwise the current state stays. Unlike
    /// EnsureCoreAsync, the held language is cleared even for the same user.
    /// </summary>
    private async Task<bool> RefreshCoreAsync(SettingsService settingsService)
    {
        var currentUserId = _profile.CurrentUser?.Id;
        var hadLoaded = _loaded && _loadedForUserId == currentUserId;

        // A held language is dropped, so the fetched one can take over.
        ForgetLocalLanguageUnlessFor(currentUserId);
        _localLanguage = null;
        IsLanguageLocalOnly = false;

        _loaded = true;
        _loadedForUserId = currentUserId;

        if (await FetchAndApplyAsync(settingsService))
            return true;

        if (!hadLoaded)
            ApplyCached();
        return false;
    }

    /// <summary>
    /// Fetches without publishing an in-flight task and without a cache fallback. A failure leaves
    /// the current state, and the held language is not touched.
    /// </summary>
    public async Task ReloadAsync(SettingsService settingsService)
    {
        _loaded = true;
        _loadedForUserId = _profile.CurrentUser?.Id;
        await FetchAndApplyAsync(settingsService);
    }

    /// <summary>
    /// Applies only when the call succeeds, returns at least one setting, and the current user is
    /// the same as before the await. An empty list, a failure or a user switch returns false with
    /// nothing changed. On success the snapshot is saved before StateChanged and LanguageResolved
    /// fire, in that order.
    /// </summary>
    private async Task<bool> FetchAndApplyAsync(SettingsService settingsService)
    {
        var fetchedForUserId = _profile.CurrentUser?.Id;
        var languageChangesAtFetchStart = _languageChanges;
        var result = await settingsService.GetResolvedAsync();
        if (result is { IsSuccess: true, Data.Count: > 0 } && _profile.CurrentUser?.Id == fetchedForUserId)
        {
            // A language picked while this fetch was in flight wins over the fetched one.
            var loadedLanguage = _languageChanges != languageChangesAtFetchStart
                ? Language
                : null;
            // Apply recomputes Language from the held value or the fetched one, so a pick made
            // during the fetch was captured beforehand and is put back next.
            Apply(result.Data);
            // Going through RememberLanguage also rewrites the "language" entry in _lastSettings,
            // so the snapshot saved just below keeps the pick.
            if (loadedLanguage is not null)
            {
                Language = loadedLanguage;
                RememberLanguage(loadedLanguage);
            }
            SaveSnapshot();
            StateChanged?.Invoke();
            if (Language is { } loadedThemeLanguage)
                LanguageResolved?.Invoke(loadedThemeLanguage);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Merges with the existing cache rather than overwriting blindly. An empty _lastSettings keeps
    /// the cached list, and null currency, country or age keep the cached ones. For example, after
    /// Reset a successful organization load saves new currency while the old settings list remains
    /// cached.
    /// </summary>
    private void SaveSnapshot()
    {
        var existing = cache.Load();
        cache.Save(new ModuleSettingsSnapshot(
            _lastSettings.Count > 0 ? _lastSettings : existing?.Settings ?? new List<ResolvedSettingDto>(),
            Currency ?? existing?.Currency,
            CountryCode ?? existing?.CountryCode,
            _adultAge ?? existing?.AdultAge));
    }

    /// <summary>
    /// Without a cache it returns without raising events. An empty cached list skips Apply, but the
    /// nulls are still filled. The ??= steps keep currency, country and age that were already set,
    /// for example by LoadOrgAsync.
    /// </summary>
    private void ApplyCached()
    {
        var cached = cache.Load();
        if (cached is null)
            return;

        if (cached.Settings.Count > 0)
            Apply(cached.Settings);

        Currency ??= cached.Currency;
        CountryCode ??= cached.CountryCode;
        _adultAge ??= cached.AdultAge;
        StateChanged?.Invoke();
        if (Language is { } restoredLanguage)
            LanguageResolved?.Invoke(restoredLanguage);
    }

    /// <summary>
    /// Returns everything to its initial value, including organization data, language and
    /// subscription gating, and raises StateChanged once. _loadedForUserId, CompanyPrimaryColor and
    /// the cache are left as they are. Clearing _loaded makes the next EnsureLoadedAsync fetch, and
    /// ApplyCached can still restore from the cache.
    /// </summary>
    public void Reset()
    {
        _gatingGeneration++;
        _subscriptionRetryAfter = DateTimeOffset.MinValue;
        _subscriptionFailures = 0;

        _loaded = false;
        _subscriptionLoaded  = false;
        _subscriptionMask    = null;
        _subscriptionOrgId   = null;
        _orgLoaded           = false;
        _lastSettings        = new List<ResolvedSettingDto>();
        IsOrdersEnabled      = true;
        IsKdsEnabled         = true;
        IsReservationEnabled = true;
        IsTablesEnabled      = true;
        IsReportsEnabled     = true;
        IsInventoryEnabled   = true;
        IsCrmEnabled         = true;
        IsDeliveryEnabled    = true;
        IsInvoicingEnabled   = true;
        IsOnlineOrderingEnabled = true;
        IsOnlineOrderSoundOn = true;
        OnlineQueueViews = null;
        CourierTravelMode = CourierTravelMode.Bike;
        OnlineOrderingSettings = null;
        IsStaffEnabled       = true;
        IsWorkShiftsEnabled         = true;
        OvertimeThresholdMinutes    = 60;
        IsAutoLockEnabled           = true;
        InactivityTimeoutSeconds    = 30;
        IsTableNameUniqueGlobal     = false;
        Is24HourFormat              = true;
        ResSlotMinMinutes           = 30;
        ResSlotMaxMinutes           = 120;
        IsResSlotMaxEnabled         = false;
        ResNoShowGraceMinutes       = 15;
        ResStartingSoonMinutes      = 15;
        IsCatalogPreviewCards       = false;
        Currency             = null;
        CountryCode          = null;
        _adultAge = null;
        IsTaxEnabled           = true;
        IsTaxInclusive         = true;
        IsOrderTableEnabled    = false;
        IsOrderPagerEnabled    = false;
        IsOrderGuestsEnabled   = true;
        IsPreCheckBigNumberEnabled = false;
        Language                   = null;
        _localLanguage = null;
        IsLanguageLocalOnly = false;
        IsOrderMultiCheckEnabled   = false;
        IsOrderCoursesEnabled      = false;
        IsOrderSplitReceiptEnabled = false;
        IsOrderNipEnabled          = true;
        IsOrderWidgetBarEnabled    = true;
        QrMenuDefaultTheme         = "dark";
        QrMenuLanguages            = "en";
        QrMenuDefaultLanguage      = "";
        QrMenuShowAllergens        = true;
        QrMenuShowAdultItems       = true;
        OnlineShowAdultItems       = true;
        QrMenuShowCalories         = true;
        QrMenuShowPrepTime         = true;

        IsKdsCookLogoutPinRequired = false;
        IsOrderRequirePaymentFirst = false;
        IsOrderReadyByEnabled      = false;
        IsKdsOutputPrinterEnabled  = true;

        IsOrderTypeEnabled  = false;
        _orderTypeDefault   = OrderType.TakeOut;
        _orderTypeDefaultStored = false;

        IsOrderOverpayEnabled       = false;
        OverpayModifierId           = null;
        OverpayModifierName         = null;
        OverpayModifierTaxId        = null;
        OverpayModifierTaxRate      = 0m;
        EnabledPaymentMethods       = new HashSet<PaymentMethod> { PaymentMethod.Cash, PaymentMethod.CreditCard };
        EnabledOrderTypes           = null;
        NipMaxAmount = 450m;

        TargetFoodCostPercent = null;
        _alcoholCategoriesSetting = null;
        _alcoholStrengthInCatalog = false;
        AlcoholDeclaration = AlcoholDeclarationProfile.Empty;
        IsCrmAutoCreateCardEnabled = false;
        CrmInitialDiscountPercent = 0m;

        IsDiscountsEnabled   = true;
        IsAiToolsEnabled     = true;
        IsPayrollEnabled     = true;
        IsPlanningEnabled    = true;
        DeviceRestrictedMask = Permission.None;
        StateChanged?.Invoke();
    }

    /// <summary>
    /// Keeps the passed list as _lastSettings, then parses it. Only keys that are present are acted
    /// on. When a key appears twice, the later entry wins, except where a validated value fails and
    /// the earlier one stays.
    /// </summary>
    private void Apply(List<ResolvedSettingDto> settings)
    {
        _lastSettings = settings;
        OnlineOrderingSettings = OnlineOrderingSettingsJson.TryParse(
            settings.FirstOrDefault(x => x.Key == "online.ordering")?.Value);
        // A held local language takes priority. A fetched value is trimmed, so " de " becomes
        // "de", and a missing or empty value gives null.
        Language = _localLanguage
            ?? (settings.FirstOrDefault(x => x.Key == "language")?.Value is { Length: > 0 } language
                ? language.Trim()
                : null);

        // Reset every module flag so a settings payload that lacks a key can never
        // carry a stale value forward.
        IsOrdersEnabled      = true;
        IsKdsEnabled         = true;
        IsReservationEnabled = true;
        IsTablesEnabled      = true;
        IsReportsEnabled     = true;
        IsInventoryEnabled   = true;
        IsCrmEnabled         = true;
        IsDeliveryEnabled    = true;
        IsInvoicingEnabled   = true;
        IsOnlineOrderSoundOn = true;
        OnlineQueueViews = null;
        CourierTravelMode = CourierTravelMode.Bike;
        IsOnlineOrderingEnabled = true;
        IsStaffEnabled       = true;
        IsWorkShiftsEnabled         = true;
        IsPayrollEnabled     = true;
        IsPlanningEnabled    = true;
        IsDiscountsEnabled   = true;
        IsAiToolsEnabled     = true;

        foreach (var setting in settings)
        {
            // Any value except "false", compared case-insensitively, counts as on; null, empty and
            // "0" all enable. For example, "False" disables and "0" enables.
            var enabled = !string.Equals(setting.Value, "false", StringComparison.OrdinalIgnoreCase);

            switch (setting.Key)
            {
                case Keys.Orders:             IsOrdersEnabled      = enabled; break;
                case Keys.Kds:                IsKdsEnabled         = enabled; break;
                case Keys.Reservation:        IsReservationEnabled = enabled; break;
                case Keys.Tables:             IsTablesEnabled      = enabled; break;
                case Keys.Reports:            IsReportsEnabled     = enabled; break;
                case Keys.Inventory:          IsInventoryEnabled   = enabled; break;
                case Keys.Crm:                IsCrmEnabled         = enabled; break;
                case Keys.Delivery:           IsDeliveryEnabled    = enabled; break;
                case Keys.Invoicing:          IsInvoicingEnabled   = enabled; break;
                case Keys.OnlineOrdering:     IsOnlineOrderingEnabled = enabled; break;
                case Keys.OnlineOrderSound:   IsOnlineOrderSoundOn = enabled; break;
                // Stored verbatim, whatever the text.
                case "ui.onlineQueue.views":  OnlineQueueViews = setting.Value; break;
                case "ui.courier.travelMode":
                    // Enum.TryParse accepts member names and numeric text, and IsDefined rejects
                    // numbers that are not members. So "99" parses but falls back to Bike, while a
                    // name written by SaveCourierTravelModeAsync reads back unchanged.
                    CourierTravelMode = Enum.TryParse<CourierTravelMode>(setting.Value, out var travelMode)
                        && Enum.IsDefined(travelMode)
                        ? travelMode
                        : CourierTravelMode.Bike;
                    break;
                case Keys.Staff:              IsStaffEnabled       = enabled; break;
                case Keys.WorkShifts:
                    IsWorkShiftsEnabled = enabled;
                    break;

                case Keys.WorkShiftOvertimeThreshold:
                    // Negative or unparsable values leave the current threshold.
                    if (int.TryParse(setting.Value, out var thresholdMinutes) && thresholdMinutes >= 0)
                        OvertimeThresholdMinutes = thresholdMinutes;
                    break;

                case Keys.Discounts:          IsDiscountsEnabled   = enabled; break;
                case Keys.AiTools:            IsAiToolsEnabled     = enabled; break;
                case Keys.Payroll:            IsPayrollEnabled     = enabled; break;
                case Keys.Planning:           IsPlanningEnabled    = enabled; break;

                case Keys.DeviceRestrictedPermissions:
                    // Parsed as a long and cast to Permission with NeverRestrictable cleared. Text
                    // that does not parse resets the mask to None instead of keeping the previous
                    // mask.
                    DeviceRestrictedMask = long.TryParse(setting.Value, out var restrictedMask)
                        ? (Permission)restrictedMask & ~NeverRestrictable
                        : Permission.None;
                    break;

                case Keys.AutoLockEnabled:
                    IsAutoLockEnabled = enabled;
                    break;

                case Keys.InactivityTimeout:
                    if (int.TryParse(setting.Value, out var seconds))
                        InactivityTimeoutSeconds = seconds;
                    break;

                case Keys.TableNameUniqueGlobal:
                    IsTableNameUniqueGlobal = enabled;
                    break;

                case Keys.TimeFormat:
                    Is24HourFormat = !string.Equals(setting.Value, "12", StringComparison.OrdinalIgnoreCase);
                    break;

                case Keys.ResSlotMin:
                    // Zero, negative and unparsable values keep the current minimum. The same rule
                    // applies to the three reservation values that follow.
                    if (int.TryParse(setting.Value, out var resSlotMin) && resSlotMin > 0)
                        ResSlotMinMinutes = resSlotMin;
                    break;

                case Keys.ResSlotMax:
                    if (int.TryParse(setting.Value, out var resSlotMax) && resSlotMax > 0)
                        ResSlotMaxMinutes = resSlotMax;
                    break;

                case Keys.ResSlotMaxEnabled:
                    IsResSlotMaxEnabled = enabled;
                    break;

                case Keys.ResNoShowGrace:
                    if (int.TryParse(setting.Value, out var resNoShowGrace) && resNoShowGrace > 0)
                        ResNoShowGraceMinutes = resNoShowGrace;
                    break;

                case Keys.ResStartingSoon:
                    if (int.TryParse(setting.Value, out var resStartingSoon) && resStartingSoon > 0)
                        ResStartingSoonMinutes = resStartingSoon;
                    break;

                case Keys.CatalogPreviewView:
                    // Only "cards", compared case-insensitively, turns the preview into cards; any
                    // other value turns it off.
                    IsCatalogPreviewCards = string.Equals(setting.Value, "cards", StringComparison.OrdinalIgnoreCase);
                    break;

                case Keys.TaxEnabled:
                    IsTaxEnabled = enabled;
                    break;

                case Keys.TaxInclusive:
                    IsTaxInclusive = enabled;
                    break;

                case Keys.OrderTableEnabled:
                    IsOrderTableEnabled = enabled;
                    break;

                case Keys.OrderPagerEnabled:
                    IsOrderPagerEnabled = enabled;
                    break;

                case Keys.OrderGuestsEnabled:
                    IsOrderGuestsEnabled = enabled;
                    break;

                case Keys.OrderPreCheckBigNumber:
                    IsPreCheckBigNumberEnabled = enabled;
                    break;

                case Keys.OrderMultiCheckEnabled:
                    IsOrderMultiCheckEnabled = enabled;
                    break;

                case Keys.OrderCoursesEnabled:
                    IsOrderCoursesEnabled = enabled;
                    break;

                case Keys.OrderSplitReceiptEnabled:
                    IsOrderSplitReceiptEnabled = enabled;
                    break;

                case Keys.OrderNipEnabled:
                    IsOrderNipEnabled = enabled;
                    break;

                case Keys.OrderWidgetBarEnabled:
                    IsOrderWidgetBarEnabled = enabled;
                    break;

                case Keys.QrMenuTheme:
                    QrMenuDefaultTheme = setting.Value;
                    break;

                case Keys.QrMenuLanguages:
                    QrMenuLanguages = setting.Value;
                    break;

                case Keys.QrMenuDefaultLanguage:
                    QrMenuDefaultLanguage = setting.Value;
                    break;

                case Keys.QrMenuShowAllergens:
                    QrMenuShowAllergens = enabled;
                    break;
                case Keys.QrMenuShowAdultItems:
                    QrMenuShowAdultItems = enabled;
                    break;
                case Keys.OnlineShowAdultItems:
                    OnlineShowAdultItems = enabled;
                    break;
                case Keys.QrMenuShowCalories:
                    QrMenuShowCalories = enabled;
                    break;
                case Keys.QrMenuShowPrepTime:
                    QrMenuShowPrepTime = enabled;
                    break;

                case Keys.KdsCookLogoutRequirePin:
                    IsKdsCookLogoutPinRequired = enabled;
                    break;

                case Keys.OrderRequirePaymentFirst:
                    IsOrderRequirePaymentFirst = enabled;
                    break;

                case Keys.OrderReadyByEnabled:
                    IsOrderReadyByEnabled = enabled;
                    break;

                case Keys.KdsOutputPrinter:
                    IsKdsOutputPrinterEnabled = enabled;
                    break;

                case Keys.OrderTypeEnabled:
                    IsOrderTypeEnabled = enabled;
                    break;

                case Keys.OrderTypeDefault:
                    // Accepted only when the text is an integer naming a defined OrderType member.
                    // The default is then marked as stored, so DefaultOrderType returns it even
                    // with the selector off.
                    if (int.TryParse(setting.Value, out var defaultType) && Enum.IsDefined(typeof(OrderType), defaultType))
                    {
                        _orderTypeDefault = (OrderType)defaultType;
                        _orderTypeDefaultStored = true;
                    }
                    break;

                case Keys.OrderOverpayEnabled:
                    IsOrderOverpayEnabled = enabled;
                    break;

                case Keys.OrderOverpayModifierId:
                    OverpayModifierId = Guid.TryParse(setting.Value, out var overpayModifierId) ? overpayModifierId : null;
                    break;

                case Keys.OrderOverpayModifierName:
                    OverpayModifierName = string.IsNullOrWhiteSpace(setting.Value) ? null : setting.Value;
                    break;

                case Keys.OrderOverpayModifierTaxId:
                    OverpayModifierTaxId = Guid.TryParse(setting.Value, out var overpayModifierTaxId) ? overpayModifierTaxId : null;
                    break;

                case Keys.OrderOverpayModifierTaxRate:
                    // Parsed with NumberStyles.Any under the invariant culture, so a period is the
                    // decimal point. A value that does not parse becomes 0 rather than keeping the
                    // old rate.
                    OverpayModifierTaxRate = decimal.TryParse(setting.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out var overpayTaxRate) ? overpayTaxRate : 0m;
                    break;

                case Keys.OrderPaymentMethods:
                    // A blank value keeps the current set. On-delivery methods are removed, and if
                    // nothing remains the current set is kept.
                    if (!string.IsNullOrWhiteSpace(setting.Value))
                    {
                        var methods = ParseEnumList<PaymentMethod>(setting.Value)
                            .Where(m => !PaymentViewModel.OnDeliveryMethods.Contains(m))
                            .ToHashSet();

                        if (methods.Count > 0)
                            EnabledPaymentMethods = methods;
                    }
                    break;

                case Keys.OrderTypes:
                    // A blank or unparsable list yields an empty set, which becomes null. Types
                    // outside OrderTypeFilter.All are dropped, and duplicates collapse in the set.
                    var types = ParseEnumList<OrderType>(setting.Value)
                        .Where(t => OrderTypeFilter.All.Contains(t))
                        .ToHashSet();
                    EnabledOrderTypes = types.Count > 0 ? types : null;
                    break;

                case Keys.AlcoholCategories:
                    // bool.TryParse accepts "true" or "false" in any case. Anything else becomes
                    // null, which hands the decision back to the country default.
                    _alcoholCategoriesSetting = bool.TryParse(setting.Value, out var alcoholCard) ? alcoholCard : null;
                    break;

                case Keys.AlcoholStrengthInCatalog:
                    // Only "true" (case-insensitive) shows strength. Any other value hides it.
                    _alcoholStrengthInCatalog = string.Equals(setting.Value, "true", StringComparison.OrdinalIgnoreCase);
                    break;

                case Keys.AlcoholDeclaration:
                    // When FromJson gives null, the profile falls back to Empty.
                    AlcoholDeclaration = AlcoholDeclarationProfile.FromJson(setting.Value)
                        ?? AlcoholDeclarationProfile.Empty;
                    break;

                case Keys.CrmAutoCreateCard:
                    IsCrmAutoCreateCardEnabled = string.Equals(setting.Value, "true", StringComparison.OrdinalIgnoreCase);
                    break;

                case Keys.CrmInitialDiscountPercent:
                    // A corrupt cached value is rejected so no discount over 100% can price an order.
                    CrmInitialDiscountPercent = decimal.TryParse(setting.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out var crmPercent)
                        && crmPercent is >= 0 and <= 100m ? crmPercent : 0m;
                    break;

                case Keys.InventoryTargetFoodCost:
                    // Values must lie above 0 and at most 100. For example, 0 or 120 gives null
                    // and 35 stays 35.
                    TargetFoodCostPercent = decimal.TryParse(setting.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out var foodCostPercent)
                        && foodCostPercent is > 0 and <= 100 ? foodCostPercent : null;
                    break;

                case Keys.OrderNipMaxAmount:
                    // Only positive amounts replace the current maximum.
                    if (decimal.TryParse(setting.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out var nipMax) && nipMax > 0)
                        NipMaxAmount = nipMax;
                    break;
            }
        }

        // Runs last, so the plan's restrictions override whatever the settings just turned on.
        if (_subscriptionMask is { } sub)
            ApplySubscription(sub);
    }

    /// <summary>
    /// Unknown keys change nothing but still raise StateChanged. The value is not checked against
    /// the subscription mask; the next Apply re-imposes it.
    /// </summary>
    public void SetModule(string key, bool value)
    {
        switch (key)
        {
            case Keys.Orders:            IsOrdersEnabled      = value; break;
            case Keys.Kds:               IsKdsEnabled         = value; break;
            case Keys.Reservation:       IsReservationEnabled = value; break;
            case Keys.Tables:            IsTablesEnabled      = value; break;
            case Keys.Reports:           IsReportsEnabled     = value; break;
            case Keys.Inventory:         IsInventoryEnabled   = value; break;
            case Keys.Crm:               IsCrmEnabled         = value; break;
            case Keys.Delivery:          IsDeliveryEnabled    = value; break;
            case Keys.Invoicing:         IsInvoicingEnabled   = value; break;
            case Keys.OnlineOrdering:    IsOnlineOrderingEnabled = value; break;
            case Keys.OnlineOrderSound:  IsOnlineOrderSoundOn = value; break;
            case Keys.Staff:             IsStaffEnabled       = value; break;
            case Keys.WorkShifts:               IsWorkShiftsEnabled         = value; break;
            case Keys.Discounts:         IsDiscountsEnabled   = value; break;
            case Keys.AiTools:           IsAiToolsEnabled     = value; break;
            case Keys.Payroll:           IsPayrollEnabled     = value; break;
            case Keys.Planning:          IsPlanningEnabled    = value; break;
        }

        StateChanged?.Invoke();
    }

    public void SetAutoLockEnabled(bool value)
    {
        IsAutoLockEnabled = value;
        StateChanged?.Invoke();
    }

    /// <summary>
    /// Stored as given; the range checks on reservation times and overtime live only in Apply, and
    /// these setters apply none.
    /// </summary>
    public void SetInactivityTimeout(int seconds)
    {
        InactivityTimeoutSeconds = seconds;
        StateChanged?.Invoke();
    }

    public void SetOvertimeThreshold(int minutes)
    {
        OvertimeThresholdMinutes = minutes;
        StateChanged?.Invoke();
    }

    public void SetTableNameUniqueGlobal(bool value)
    {
        IsTableNameUniqueGlobal = value;
        StateChanged?.Invoke();
    }

    public void SetTimeFormat(bool is24h)
    {
        Is24HourFormat = is24h;
        StateChanged?.Invoke();
    }

    public void SetResSlotMin(int minutes)
    {
        ResSlotMinMinutes = minutes;
        StateChanged?.Invoke();
    }

    public void SetResSlotMax(int minutes)
    {
        ResSlotMaxMinutes = minutes;
        StateChanged?.Invoke();
    }

    public void SetResSlotMaxEnabled(bool value)
    {
        IsResSlotMaxEnabled = value;
        StateChanged?.Invoke();
    }

    public void SetResNoShowGrace(int minutes)
    {
        ResNoShowGraceMinutes = minutes;
        StateChanged?.Invoke();
    }

    public void SetResStartingSoon(int minutes)
    {
        ResStartingSoonMinutes = minutes;
        StateChanged?.Invoke();
    }

    public void SetCatalogPreviewCards(bool isCards)
    {
        IsCatalogPreviewCards = isCards;
        StateChanged?.Invoke();
    }

    /// <summary>
    /// Clears NeverRestrictable just as Apply does.
    /// </summary>
    public void SetDeviceRestrictedMask(Permission mask)
    {
        DeviceRestrictedMask = mask & ~NeverRestrictable;
        StateChanged?.Invoke();
    }

    /// <summary>
    /// The loaded and retry checks run both before and after the gate, so callers queued behind a
    /// fetch return once it settles. StateChanged fires only after a successful fetch. Every early
    /// return, including a failure or a 403 or 404 verdict, raises nothing.
    /// </summary>
    public async Task EnsureSubscriptionLoadedAsync(
        SubscriptionService subscriptionService,
        Guid? organizationId = default)
    {
        if (_subscriptionLoaded && _subscriptionOrgId == organizationId)
            return;

        if (DateTimeOffset.UtcNow < _subscriptionRetryAfter)
            return;

        // The gate keeps concurrent callers from racing two GETs
        // and the _subscriptionFailures counter from drifting past the retry threshold.
        await _subscriptionGate.WaitAsync();
        try
        {
            if (_subscriptionLoaded && _subscriptionOrgId == organizationId)
                return;

            if (DateTimeOffset.UtcNow < _subscriptionRetryAfter)
                return;

            // The generation is captured before the await and compared after it, so a logout or
            // Reset during the GET discards the reply.
            var generation = _gatingGeneration;
            var result = await subscriptionService.GetMineAsync();
            // Session ended mid-fetch: a stale snapshot must not rebuild the gate.
            if (generation != _gatingGeneration)
                return;
            if (!result.IsSuccess || result.Data is null)
            {
                _subscriptionFailures++;
                // The first failure does not start the backoff; the second and later ones do. For
                // example, two failures in a row block calls for 30 seconds, and a success sets
                // the counter back to zero.
                if (_subscriptionFailures > 1)
                    _subscriptionRetryAfter = DateTimeOffset.UtcNow + SubscriptionRetryBackoff;

                // 403: no user context — logged out or PlatformAdmin (no org). 404: no row.
                // Both are authoritative: cache the verdict. Any other failure is retried later.
                if (result.ErrorCode is ErrorCode.Forbidden or ErrorCode.NotFound)
                {
                    // The verdict is cached without touching the mask. After a logout or Reset the
                    // mask is null, so every module stays allowed.
                    _subscriptionLoaded = true;
                    _subscriptionOrgId = organizationId;
                }
                return;
            }

            _subscriptionLoaded = true;
            _subscriptionOrgId = organizationId;
            _subscriptionRetryAfter = DateTimeOffset.MinValue;
            _subscriptionFailures = 0;
            // ApplySubscription only turns flags off, so settings already applied keep whatever
            // the plan allows.
            ApplySubscription(result.Data.EnabledModules);
        }
        finally { _subscriptionGate.Release(); }
        StateChanged?.Invoke();
    }

    /// <summary>
    /// Returns true when no mask is known, when the key is null, or when ModuleSettingKeys.ForKey
    /// maps it to nothing. Otherwise HasFlag requires every bit of the module to be set in the
    /// mask.
    /// </summary>
    public bool IsAllowedBySubscription(string moduleKey)
    {
        if (_subscriptionMask is not { } mask || moduleKey is null)
            return true;

        if (ModuleSettingKeys.ForKey(moduleKey) is not { } module)
            return true;

        return mask.HasFlag(module);
    }

    /// <summary>
    /// Records the mask, then clears each flag whose module is missing; it never turns one on. The
    /// result is therefore settings AND plan. For example, a plan without Staff turns payroll off
    /// even when "module.payroll" is "true". TMS gates both reservations and tables.
    /// </summary>
    private void ApplySubscription(Module enabledModules)
    {
        _subscriptionMask = enabledModules;

        if (!enabledModules.HasFlag(Module.Orders))
            IsOrdersEnabled = false;

        if (!enabledModules.HasFlag(Module.KDS))
            IsKdsEnabled = false;

        if (!enabledModules.HasFlag(Module.TMS))
        {
            IsReservationEnabled = false;
            IsTablesEnabled      = false;
        }

        if (!enabledModules.HasFlag(Module.Staff))
        {
            IsStaffEnabled = false;
            IsWorkShiftsEnabled = false;
            IsPayrollEnabled = false;
            IsPlanningEnabled = false;
        }

        if (!enabledModules.HasFlag(Module.Reports))
            IsReportsEnabled = false;

        if (!enabledModules.HasFlag(Module.Discounts))
            IsDiscountsEnabled = false;

        if (!enabledModules.HasFlag(Module.AiTools))
            IsAiToolsEnabled = false;

        if (!enabledModules.HasFlag(Module.Inventory))
            IsInventoryEnabled = false;

        if (!enabledModules.HasFlag(Module.Crm))
            IsCrmEnabled = false;

        if (!enabledModules.HasFlag(Module.Delivery))
            IsDeliveryEnabled = false;

        if (!enabledModules.HasFlag(Module.Invoicing))
            IsInvoicingEnabled = false;

        if (!enabledModules.HasFlag(Module.OnlineOrdering))
            IsOnlineOrderingEnabled = false;
    }

    public async Task EnsureOrgLoadedAsync(OrganizationService organizationService)
    {
        // Concurrent callers re-check after the gate, so the organization is fetched once.
        if (_orgLoaded)
            return;

        await _orgGate.WaitAsync();
        try
        {
            if (_orgLoaded)
                return;

            // LoadOrgAsync returns false when it had to fall back to the cache, so a later call
            // fetches again.
            _orgLoaded = await LoadOrgAsync(organizationService);
        }
        finally { _orgGate.Release(); }
    }

    /// <summary>
    /// On success it takes country, color and adult age, sets the currency (which raises
    /// StateChanged), and saves a snapshot. On failure the cache is used, and the color keeps its
    /// current value.
    /// </summary>
    private async Task<bool> LoadOrgAsync(OrganizationService organizationService)
    {
        var result = await organizationService.GetMeAsync();
        if (result.IsSuccess && result.Data is not null)
        {
            CountryCode            = result.Data.CountryCode;
            CompanyPrimaryColor    = result.Data.CompanyPrimaryColor;
            _adultAge              = result.Data.AdultAge;
            SetCurrency(result.Data.Currency);
            SaveSnapshot();
            return true;
        }

        // 403 (brak organizacji) lub błąd offline — cache zwraca walutę z ostatniej udanej sesji.
        var cached = cache.Load();
        // A snapshot holding neither currency nor country is ignored, even if it carries an adult
        // age.
        if (cached is not null && (cached.Currency is not null || cached.CountryCode is not null))
        {
            CountryCode = cached.CountryCode;
            _adultAge   = cached.AdultAge;
            SetCurrency(cached.Currency);
        }
        return false;
    }

    public void SetCurrency(string currency)
    {
        Currency = currency;
        StateChanged?.Invoke();
    }

    public void SetCountryCode(string countryCode)
    {
        CountryCode = countryCode;
        StateChanged?.Invoke();
    }

    /// <summary>
    /// Unlike SetCurrency and SetCountryCode, this also writes the snapshot, so the age survives a
    /// restart.
    /// </summary>
    public void SetAdultAge(int age)
    {
        _adultAge = age;
        SaveSnapshot();
        StateChanged?.Invoke();
    }

    /// <summary>
    /// Raises no StateChanged and is not cached.
    /// </summary>
    public void SetCompanyPrimaryColor(string hex)
    {
        CompanyPrimaryColor = hex;
    }

    public void SetTaxEnabled(bool value)
    {
        IsTaxEnabled = value;
        StateChanged?.Invoke();
    }

    public void SetTaxInclusive(bool value)
    {
        IsTaxInclusive = value;
        StateChanged?.Invoke();
    }

    // A held language from one user must not carry into the next user's session.
    private void ForgetLocalLanguageUnlessFor(Guid? userId)
    {
        // Compares against the user loaded before. For example, user A holding "de" followed by
        // user B loading clears it, while the same user keeps it. Callers must run this before
        // they overwrite _loadedForUserId.
        if (_loadedForUserId == userId)
            return;

        _localLanguage = null;
        IsLanguageLocalOnly = false;
    }

    /// <summary>
    /// Leaves _localLanguage and the server untouched. The pick is written into _lastSettings and
    /// the cache, so re-applying that list, as on logout, keeps it until the next fetch brings
    /// another value.
    /// </summary>
    public void SetLanguage(string value)
    {
        Language = value;
        // A user-driven change must win over an in-flight settings load that began before it.
        _languageChanges++;
        RememberLanguage(value);
        StateChanged?.Invoke();
    }

    /// <summary>
    /// Replaces every "language" entry with a single organization-scoped one in a new list, then
    /// saves the snapshot, so a later cache restore yields this language.
    /// </summary>
    private void RememberLanguage(string value)
    {
        var settings = _lastSettings.Where(x => x.Key != "language").ToList();
        settings.Add(new ResolvedSettingDto("language", value, SettingScope.Organization));
        _lastSettings = settings;
        SaveSnapshot();
    }

    /// <summary>
    /// The local value changes first and stays even when the write fails; an exception returns
    /// false. The mode is stored by name, which Apply's Enum.TryParse reads back.
    /// </summary>
    public async Task<bool> SaveCourierTravelModeAsync(SettingsService settingsService, CourierTravelMode mode)
    {
        CourierTravelMode = mode;
        try
        {
            return (await settingsService.UpsertMySettingAsync(
                new UpsertSettingRequest("ui.courier.travelMode", mode.ToString()))).IsSuccess;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Like the courier save, the local value changes even when the write fails, and neither method
    /// raises StateChanged.
    /// </summary>
    public async Task<bool> SaveOnlineQueueViewsAsync(SettingsService settingsService, string json)
    {
        OnlineQueueViews = json;
        try
        {
            return (await settingsService.UpsertMySettingAsync(
                new UpsertSettingRequest("ui.onlineQueue.views", json))).IsSuccess;
        }
        catch (Exception)
        {
            return false;
        }
    }

    // Saves the user's language; if the write fails the choice is held on this device only.
    public async Task<bool> SaveLanguageAsync(SettingsService settingsService, string code)
    {
        Language = code;
        _localLanguage = code;
        // A user-driven change must win over a settings load still in flight from before it.
        _languageChanges++;
        IsLanguageLocalOnly = false;
        RememberLanguage(code);
        var saved = false;
        try { saved = (await settingsService.UpsertMySettingAsync(new UpsertSettingRequest("language", code))).IsSuccess; }
        catch (Exception) { /* no connection — the choice stays local */ }
        // Acts only if no later save, refresh or user switch has replaced the held language
        // meanwhile. For example, a save of "de" that finishes after a save of "fr" started leaves
        // the flags to the "fr" call. On success the held value is dropped so the server setting
        // governs.
        if (_localLanguage == code)
        {
            if (saved) _localLanguage = null;
            IsLanguageLocalOnly = !saved;
        }
        StateChanged?.Invoke();
        return saved;
    }

    public void SetOrderTableEnabled(bool value)
    {
        IsOrderTableEnabled = value;
        StateChanged?.Invoke();
    }
    public void SetOrderPagerEnabled(bool value)
    {
        IsOrderPagerEnabled = value;
        StateChanged?.Invoke();
    }
    public void SetOrderGuestsEnabled(bool value)
    {
        IsOrderGuestsEnabled = value;
        StateChanged?.Invoke();
    }
    public void SetOrderMultiCheckEnabled(bool value)
    {
        IsOrderMultiCheckEnabled = value;
        StateChanged?.Invoke();
    }

    public void SetOrderCoursesEnabled(bool value)
    {
        IsOrderCoursesEnabled = value;
        StateChanged?.Invoke();
    }

    public void SetOrderNipEnabled(bool value)
    {
        IsOrderNipEnabled = value;
        StateChanged?.Invoke();
    }

    public void SetOrderSplitReceiptEnabled(bool value)
    {
        IsOrderSplitReceiptEnabled = value;
        StateChanged?.Invoke();
    }

    public void SetOrderWidgetBarEnabled(bool value)
    {
        IsOrderWidgetBarEnabled = value;
        StateChanged?.Invoke();
    }

    public void SetQrMenuDefaultTheme(string value)
    {
        QrMenuDefaultTheme = value;
        StateChanged?.Invoke();
    }

    public void SetQrMenuLanguages(string value)
    {
        QrMenuLanguages = value;
        StateChanged?.Invoke();
    }

    public void SetQrMenuDefaultLanguage(string value)
    {
        QrMenuDefaultLanguage = value;
        StateChanged?.Invoke();
    }

    /// <summary>
    /// Channels other than QrMenu and Online change nothing but still raise StateChanged.
    /// </summary>
    public void SetShowAdultItems(DraneTro.Contracts.Public.PublicMenuChannel channel, bool value)
    {
        if (channel == DraneTro.Contracts.Public.PublicMenuChannel.QrMenu) QrMenuShowAdultItems = value;
        else if (channel == DraneTro.Contracts.Public.PublicMenuChannel.Online) OnlineShowAdultItems = value;
        StateChanged?.Invoke();
    }

    public void SetQrMenuShowAllergens(bool value)
    {
        QrMenuShowAllergens = value;
        StateChanged?.Invoke();
    }

    public void SetQrMenuShowCalories(bool value)
    {
        QrMenuShowCalories = value;
        StateChanged?.Invoke();
    }

    public void SetQrMenuShowPrepTime(bool value)
    {
        QrMenuShowPrepTime = value;
        StateChanged?.Invoke();
    }

    public void SetKdsCookLogoutPinRequired(bool value)
    {
        IsKdsCookLogoutPinRequired = value;
        StateChanged?.Invoke();
    }

    public void SetOrderRequirePaymentFirst(bool value)
    {
        IsOrderRequirePaymentFirst = value;
        StateChanged?.Invoke();
    }

    public void SetOrderReadyByEnabled(bool value)
    {
        IsOrderReadyByEnabled = value;
        StateChanged?.Invoke();
    }

    public void SetKdsOutputPrinterEnabled(bool value)
    {
        IsKdsOutputPrinterEnabled = value;
        StateChanged?.Invoke();
    }

    public void SetOrderTypeEnabled(bool value)
    {
        IsOrderTypeEnabled = value;
        StateChanged?.Invoke();
    }

    /// <summary>
    /// Marking the default as stored makes DefaultOrderType return it even while the selector is
    /// off.
    /// </summary>
    public void SetDefaultOrderType(OrderType value)
    {
        _orderTypeDefault = value;
        _orderTypeDefaultStored = true;
        StateChanged?.Invoke();
    }

    /// <summary>
    /// Null hands the decision back to the country default in IsAlcoholCategoriesEnabled.
    /// </summary>
    public void SetAlcoholCategoriesEnabled(bool? value)
    {
        _alcoholCategoriesSetting = value;
        StateChanged?.Invoke();
    }

    public void SetAlcoholStrengthInCatalog(bool value)
    {
        _alcoholStrengthInCatalog = value;
        StateChanged?.Invoke();
    }

    public void SetAlcoholDeclaration(AlcoholDeclarationProfile profile)
    {
        AlcoholDeclaration = profile;
        StateChanged?.Invoke();
    }

    public void SetCrmAutoCreateCard(bool value)
    {
        IsCrmAutoCreateCardEnabled = value;
        StateChanged?.Invoke();
    }

    public void SetCrmInitialDiscountPercent(decimal value)
    {
        // Out-of-range input is replaced by 0, not clamped. For example, 150 gives 0 and 12.5
        // stays 12.5.
        CrmInitialDiscountPercent = value is >= 0 and <= 100 ? value : 0m;
        StateChanged?.Invoke();
    }

    public void SetTargetFoodCostPercent(decimal? value)
    {
        TargetFoodCostPercent = value is > 0 and <= 100 ? value : null;
        StateChanged?.Invoke();
    }

    // 450 is the no-setting fallback.
    public void SetNipMaxAmount(decimal value)
    {
        // For example, 0 or -5 gives 450 and 300 stays 300.
        NipMaxAmount = value > 0 ? value : 450m;
        StateChanged?.Invoke();
    }

    public void SetOrderOverpayEnabled(bool value)
    {
        IsOrderOverpayEnabled = value;
        StateChanged?.Invoke();
    }

    public void SetEnabledPaymentMethods(IEnumerable<PaymentMethod> methods)
    {
        // Stored as given; unlike Apply, the on-delivery methods are not removed and an empty set
        // is allowed.
        EnabledPaymentMethods = methods.ToHashSet();
        StateChanged?.Invoke();
    }

    public void SetEnabledOrderTypes(IEnumerable<OrderType> types)
    {
        var set = types.ToHashSet();
        // An empty input becomes null. Unlike Apply, the types are not checked against
        // OrderTypeFilter.All.
        EnabledOrderTypes = set.Count > 0 ? set : null;
        StateChanged?.Invoke();
    }

    /// <summary>
    /// Splits on commas, trims each piece, and keeps integers that name a defined member; other
    /// pieces are dropped silently. Names such as "Cash" are not accepted. For example, "1,
    /// 2,abc,,99" keeps 1 and 2 when they are defined and drops 99 when it is not. Duplicates pass
    /// through, and the sequence is lazy, so it is re-evaluated on each enumeration.
    /// </summary>
    public static IEnumerable<T> ParseEnumList<T>(string value) where T : struct, Enum =>
        (value ?? string.Empty).Split(',')
            .Select(p => int.TryParse(p.Trim(), out var n) && Enum.IsDefined(typeof(T), n) ? (T?)(T)(object)n : null)
            .Where(t => t.HasValue)
            .Select(t => t!.Value);

    /// <summary>
    /// All four values are stored as given, with no parsing or range checks.
    /// </summary>
    public void SetOverpayModifier(Guid? id, string? name, Guid? taxId, decimal taxRate)
    {
        OverpayModifierId = id;
        OverpayModifierName = name;
        OverpayModifierTaxId = taxId;
        OverpayModifierTaxRate = taxRate;
        StateChanged?.Invoke();
    }

    /// <summary>
    /// Apply and SetModule compare against these with an exact, case-sensitive switch, so a key
    /// differing only in case is ignored.
    /// </summary>
    public static class Keys
    {
        public const string Orders             = "module.orders";
        public const string Kds                = "module.kds";
        public const string Reservation        = "module.reservation";
        public const string Tables             = "module.tables";
        public const string Reports            = "module.reports";
        public const string Inventory          = "module.inventory";
        public const string Crm                = "module.crm";
        public const string Delivery           = "module.delivery";
        public const string Invoicing          = "module.invoicing";
        public const string OnlineOrdering     = "module.onlineordering";
        public const string OnlineOrderSound   = "online.sound";
        public const string Staff              = "module.staff";
        public const string WorkShifts         = "module.workshifts";
        public const string AutoLockEnabled    = "autolock.enabled";
        public const string InactivityTimeout        = "inactivity.timeout";
        public const string TableNameUniqueGlobal    = "tables.name.unique.global";
        public const string TimeFormat               = "display.timeformat";
        public const string ResSlotMin             = "reservation.slot.min";
        public const string ResSlotMax             = "reservation.slot.max";
        public const string ResSlotMaxEnabled      = "reservation.slot.max.enabled";
        public const string ResNoShowGrace         = "reservation.noshow.grace";
        public const string ResStartingSoon        = "reservation.startingsoon.window";
        public const string CatalogPreviewView     = "catalog.preview.view";
        public const string TaxEnabled             = "tax.enabled";
        public const string TaxInclusive           = "tax.inclusive";
        public const string OrderTableEnabled      = "order.table.enabled";
        public const string OrderPagerEnabled      = "order.pager.enabled";
        public const string OrderGuestsEnabled     = "order.guests.enabled";
        public const string OrderMultiCheckEnabled = "order.multicheck.enabled";
        public const string OrderCoursesEnabled    = "order.courses.enabled";
        public const string OrderSplitReceiptEnabled = "order.splitreceipt.enabled";
        public const string OrderNipEnabled        = "order.nip.enabled";
        public const string OrderWidgetBarEnabled  = "order.widgetbar.enabled";
        public const string QrMenuTheme         = "qrmenu.theme.default";
        public const string QrMenuLanguages     = "qrmenu.languages";
        public const string QrMenuDefaultLanguage = "qrmenu.language.default";
        public const string QrMenuShowAllergens = "qrmenu.show.allergens";
        public const string QrMenuShowAdultItems = "qrmenu.show.adult";
        public const string OnlineShowAdultItems = "online.show.adult";
        public const string QrMenuShowCalories  = "qrmenu.show.calories";
        public const string QrMenuShowPrepTime  = "qrmenu.show.preptime";
        public const string KdsCookLogoutRequirePin = "kds.cook.logout.require_pin";
        public const string OrderRequirePaymentFirst = "order.require.payment.first";
        public const string OrderReadyByEnabled      = "order.readyby.enabled";
        public const string OrderPreCheckBigNumber   = "order.precheck.bignumber";
        public const string OrderPreCheckPrinter    = "order.precheck.printer";
        public const string Language                 = "language";
        public const string KdsOutputPrinter            = "kds.output.printer";
        public const string OrderTypeEnabled            = "order.type.enabled";
        public const string OrderTypeDefault            = "order.type.default";
        public const string OrderOverpayEnabled         = "order.overpay.enabled";
        public const string OrderOverpayModifierId      = "order.overpay.modifier.id";
        public const string OrderOverpayModifierName    = "order.overpay.modifier.name";
        public const string OrderOverpayModifierTaxId   = "order.overpay.modifier.taxid";
        public const string OrderOverpayModifierTaxRate = "order.overpay.modifier.taxrate";
        public const string OrderPaymentMethods         = "order.payment.methods";
        public const string OrderTypes                  = "order.types";
        public const string OrderNipMaxAmount           = "order.nip.max_amount";
        public const string InventoryTargetFoodCost     = "inventory.targetFoodCostPercent";
        public const string AlcoholCategories           = "alcohol.categories.enabled";
        public const string AlcoholStrengthInCatalog    = "alcohol.strength.showInCatalog";
        public const string AlcoholDeclaration          = "alcohol.declaration";
        public const string CrmAutoCreateCard           = "crm.autoCreateCard";
        public const string CrmInitialDiscountPercent   = "crm.initialDiscountPercent";
        public const string Discounts                   = "module.discounts";
        public const string Payroll                     = "module.payroll";
        public const string Planning                    = "module.planning";
        public const string AiTools                     = "module.aitools";
        public const string DeviceRestrictedPermissions = "security.device_restricted_permissions";
        public const string WorkShiftOvertimeThreshold  = "workshift.overtime_threshold";
    }
}
