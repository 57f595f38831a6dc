/*
 * Backs the Orders settings page by reading organization settings, printers, print settings and
 * modifiers, then writing each edited value back as an organization setting or a print-settings
 * update. LoadAsync fetches the independent sources in parallel, fills private caches and finishes
 * by re-announcing every property. Most toggles and pickers delegate their state to ModuleService,
 * which keeps the other views in step. Saves update that state optimistically and correct it from
 * the server's reply. A per-key guard set blocks a second save of the same control while one is in
 * flight. Fire-and-forget saves go through Fire, which turns a faulted task into an error toast.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Api.Services;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Printer;
using DraneTro.Core.Formatting;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Printing;
using DraneTro.Core.Services.Profile;
using DraneTro.Lib.Services;
using DraneTro.Contracts.Common;

namespace DraneTro.Core.ViewModels.Settings;

/// <summary>
/// State behind the Orders settings page. Every setting here is written to
/// the organization.
/// </summary>
public partial class OrdersConfigurationViewModel : ObservableObject, IDisposable
{
    /// <summary>
    /// Injected services; ModuleService holds the live order-module flags that most getters read
    /// and most saves update in place.
    /// </summary>
    private readonly ModuleService _modules;
    private readonly SettingsService _settings;
    private readonly PrinterService _printerApi;
    private readonly ModifierService _modifierApi;
    private readonly IProfileService _profile;
    private readonly IToastService _toast;
    private readonly ILocalizationService _l;

    /// <summary>
    /// Draft state behind the order-types dialog — which order types are
    /// offered and the default among them.
    /// </summary>
    public OrderTypesSettingViewModel OrderTypes { get; }

    /// <summary>
    /// Both event subscriptions made here hold this instance from the services' side, so Dispose
    /// must run to detach them.
    /// </summary>
    public OrdersConfigurationViewModel(
        ModuleService modules,
        SettingsService settings,
        PrinterService printerApi,
        ModifierService modifierApi,
        OrderTypesSettingViewModel orderTypes,
        IProfileService profile,
        IToastService toast,
        ILocalizationService localization)
    {
        _modules = modules;
        _settings = settings;
        _printerApi = printerApi;
        _modifierApi = modifierApi;
        OrderTypes = orderTypes;
        _profile = profile;
        _toast = toast;
        _l = localization;

        // Any module state change, from this page or elsewhere, re-announces every property so
        // toggles and summaries re-read ModuleService.
        _modules.StateChanged += OnModulesChanged;
        // Keep the toggle rows in step with the order-types draft.
        OrderTypes.PropertyChanged += OnOrderTypesChanged;
    }

    /// <summary>
    /// Refreshes the toggle rows and re-announces the order-types state.
    /// </summary>
    private void OnOrderTypesChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // The rows read the draft directly, so each draft change must be pushed into them before
        // anything re-renders.
        RefreshOrderTypeRows();
        // Re-raising the property itself makes bindings that go through OrderTypes re-evaluate
        // their paths.
        OnPropertyChanged(nameof(OrderTypes));
    }

    /// <summary>
    /// Read live from the profile on each access, so a permission change shows once a property
    /// refresh is raised.
    /// </summary>
    public bool CanEdit => _profile.HasPermission(Permission.EditSettings);

    public bool IsLoggedIn => _profile.IsLoggedIn;

    /// <summary>True while the control guarded by this key has a save in flight.</summary>
    public bool IsSaving(string key) => _savingKeys.Contains(key);

    /// <summary>
    /// Holds one entry per control with a save in flight; entries are setting keys or property
    /// names, used only as unique guard tokens.
    /// </summary>
    private readonly HashSet<string> _savingKeys = new();

    /// <summary>
    /// Returns false when the key is already present, and every caller then drops the change, so a
    /// second toggle during a pending save is ignored rather than queued.
    /// </summary>
    private bool BeginSave(string key)
    {
        // HashSet.Add reports a duplicate by returning false, which is what makes this both the
        // check and the claim in one step.
        if (!_savingKeys.Add(key)) return false;
        OnPropertyChanged(nameof(IsSaving));
        return true;
    }

    /// <summary>
    /// Must run in a finally after every successful BeginSave, or the key stays claimed and that
    /// control never saves again.
    /// </summary>
    private void EndSave(string key)
    {
        _savingKeys.Remove(key);
        OnPropertyChanged(nameof(IsSaving));
    }

    /// <summary>
    /// Starts true so the page shows its loading state before LoadAsync has been called.
    /// </summary>
    [ObservableProperty]
    private bool _isLoading = true;

    /// <summary>
    /// Must complete before the printer, footer and fiscal parts have data; until then they show
    /// their empty or default states.
    /// </summary>
    public async Task LoadAsync()
    {
        IsLoading = true;
        try
        {
            // Printers + resolved org settings + print settings are independent.
            var prTask = _printerApi.GetAllAsync();
            var setTask = _settings.GetResolvedAsync();
            var psTask = _printerApi.GetSettingsAsync();
            // The three requests run concurrently; each Result is read only after WhenAll, so none
            // of them blocks.
            await Task.WhenAll(prTask, setTask, psTask);

            // A failed printer fetch yields an empty list, which hides the fiscal card and leaves
            // only the "none" printer option.
            _printers = prTask.Result.IsSuccess
                ? prTask.Result.Data ?? new List<PrinterConfigDto>()
                : new List<PrinterConfigDto>();

            // On a failed settings fetch the receipt, pre-check and big-number fields keep their
            // current values.
            if (setTask.Result.IsSuccess && setTask.Result.Data is { } resolved)
            {
                // Three cases follow: a non-blank value is adopted; an absent key with printers
                // available gets a default; a key present but blank (as saved for "none") leaves
                // the field untouched, so an explicit "none" survives reloads.
                var receipt = resolved.FirstOrDefault(s => s.Key == "order.receipt.printer");
                // string.IsNullOrWhiteSpace treats the empty string written when "none" is chosen
                // as no printer.
                if (receipt is not null && !string.IsNullOrWhiteSpace(receipt.Value))
                {
                    _receiptPrinterId = receipt.Value;
                }
                else if (receipt is null && _printers.Count > 0)
                {
                    // No receipt printer configured yet — default to the
                    // primary fiscal printer (or the first printer), and save
                    // it so the choice sticks.
                    var firstPrinter = FiscalReceiptMode.PrimaryFiscalPrinter(_printers) ?? _printers[0];
                    // The setting stores the printer's Guid as text, which is what PrinterName and
                    // OptionFor compare against.
                    _receiptPrinterId = firstPrinter.Id.ToString();
                    // Written straight away so the next load finds the key present and no longer
                    // chooses a default; the reply is not inspected here.
                    await _settings.UpsertOrganizationSettingAsync(
                        new UpsertSettingRequest("order.receipt.printer", _receiptPrinterId));
                }

                var preCheck = resolved.FirstOrDefault(s => s.Key == "order.precheck.printer");
                // A blank stored value maps to null, which OptionFor shows as the "none" option.
                _preCheckPrinterId = preCheck is not null && !string.IsNullOrWhiteSpace(preCheck.Value) ? preCheck.Value : null;

                var bigNumber = resolved.FirstOrDefault(s => s.Key == "order.precheck.bignumber");
                // bool.TryParse ignores case, so "true" and "True" both give true; a missing or
                // unparsable value gives false.
                _preCheckBigNumber = bigNumber is not null && bool.TryParse(bigNumber.Value, out var bn) && bn;
            }

            // Without print settings the footer, daily-report and marketplace controls keep their
            // defaults and their setters do nothing.
            if (psTask.Result.IsSuccess && psTask.Result.Data is { } ps)
            {
                _printSettings = ps;
                // A null block array from the server becomes an empty list so the preview and
                // summary code need no null checks.
                _footerBlocks = (ps.OrderFooterBlocks ?? System.Array.Empty<ReceiptFooterBlockDto>()).ToList();
            }
            // Evaluated after _printers is filled; with no active fiscal printer the fiscal status
            // and agent heartbeat are never fetched.
            if (FiscalConfig is not null)
            {
                var hbTask = _printerApi.GetAgentHeartbeatAsync();
                // The fiscal-day status and heartbeat are fetched in parallel; LoadFiscalDayAsync
                // stores its own result.
                await Task.WhenAll(LoadFiscalDayAsync(), hbTask);
                _heartbeat = hbTask.Result.IsSuccess ? hbTask.Result.Data : null;
            }
            // Modifiers are fetched only when overpay is on; turning it on later triggers the load
            // from the IsOverpayEnabled setter.
            if (_modules.IsOrderOverpayEnabled)
            {
                await LoadOverpayModifiersAsync();
            }
        }
        finally
        {
            // The finally block runs even when a request throws, so the option lists, preview and
            // rows are rebuilt from whatever was cached.
            IsLoading = false;
            RebuildPrinterOptions();
            RebuildFooterPreview();
            RefreshOrderTypeRows();
            // An empty property name is the INotifyPropertyChanged signal that all properties
            // changed.
            OnPropertyChanged(string.Empty); // refresh every summary + label
        }
    }

    /// <summary>
    /// Same all-properties refresh as at the end of LoadAsync.
    /// </summary>
    private void OnModulesChanged() => OnPropertyChanged(string.Empty);

    // ---- Order fields display toggles ---------------------------------

    public bool IsTableEnabled
    {
        get => _modules.IsOrderTableEnabled;
        // Every flag below follows this pattern: the getter reads ModuleService, and the setter
        // passes the setting key, the new and current values, the module setter to apply, and
        // which section's error property receives a failure message.
        set => SaveFlag("order.table.enabled", value, _modules.IsOrderTableEnabled, _modules.SetOrderTableEnabled, e => FieldsError = e);
    }

    public bool IsGuestsEnabled
    {
        get => _modules.IsOrderGuestsEnabled;
        set => SaveFlag("order.guests.enabled", value, _modules.IsOrderGuestsEnabled, _modules.SetOrderGuestsEnabled, e => FieldsError = e);
    }

    public bool IsPagerEnabled
    {
        get => _modules.IsOrderPagerEnabled;
        set => SaveFlag("order.pager.enabled", value, _modules.IsOrderPagerEnabled, _modules.SetOrderPagerEnabled, e => FieldsError = e);
    }

    public bool IsReadyByEnabled
    {
        get => _modules.IsOrderReadyByEnabled;
        set => SaveFlag("order.readyby.enabled", value, _modules.IsOrderReadyByEnabled, _modules.SetOrderReadyByEnabled, e => FieldsError = e);
    }

    public bool IsOrderTypeEnabled
    {
        get => _modules.IsOrderTypeEnabled;
        set => SaveFlag("order.type.enabled", value, _modules.IsOrderTypeEnabled, _modules.SetOrderTypeEnabled, e => FieldsError = e);
    }

    /// <summary>
    /// The offered order types, each labelled with its localized name.
    /// </summary>
    public IReadOnlyList<ConfigOption<OrderType>> DefaultOrderTypeOptions =>
        _modules.OfferedOrderTypes
            .Select(t => new ConfigOption<OrderType>(t, OrderTypeLabel(t)))
            .ToList();

    /// <summary>
    /// The picker offers only the types currently offered; the stored default is matched by value.
    /// </summary>
    public ConfigOption<OrderType>? SelectedDefaultOrderType
    {
        // Yields null when the usable default is not among the offered options, leaving the picker
        // with no selection.
        get => DefaultOrderTypeOptions.FirstOrDefault(o => o.Value == _modules.UsableDefaultOrderType);
        set
        {
            // The control fires this setter with the displayed value while
            // loading; an unchanged value is ignored.
            if (value is null || value.Value == _modules.UsableDefaultOrderType) return;
            // The key doubles as the guard token, so a second pick during a pending save is
            // dropped.
            if (!BeginSave("order.type.default")) return;
            Fire(SaveDefaultOrderTypeAsync(value.Value));
        }
    }

    /// <summary>
    /// The module is updated before the request, so the picker reflects the choice immediately.
    /// </summary>
    private async Task SaveDefaultOrderTypeAsync(OrderType type)
    {
        FieldsError = null;
        _modules.SetDefaultOrderType(type); // optimistic
        try
        {
            // The enum is stored as its underlying integer in invariant culture; a value of 2 is
            // written as "2".
            var result = await _settings.UpsertOrganizationSettingAsync(new UpsertSettingRequest(
                "order.type.default", ((int)type).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            if (result.IsSuccess)
                _toast.ShowSuccess(_l["ordersConfig.orderType.default.saved"]);
            else
                FieldsError = result.ErrorMessage ?? _l["ordersConfig.error"];
        }
        finally
        {
            EndSave("order.type.default");
            // Raised after the guard is released, so the picker re-reads the module state whether
            // or not the save landed.
            OnPropertyChanged(nameof(SelectedDefaultOrderType));
        }
    }

    /// <summary>The enabled types as a comma-separated string, for the row's subtitle.</summary>
    public string EnabledOrderTypesLabel =>
        string.Join(", ", _modules.OfferedOrderTypes.Select(OrderTypeLabel));

    /// <summary>
    /// The localization key is "orderType." followed by the enum member's name in lower case.
    /// </summary>
    private string OrderTypeLabel(OrderType t) =>
        _l["orderType." + t.ToString().ToLowerInvariant()];

    /// <summary>
    /// Filled once on the first dialog open and reused afterwards; each row reads the shared draft.
    /// </summary>
    public ObservableCollection<OrderTypeToggleRow> OrderTypeRows { get; } = new();

    [RelayCommand]
    private void OpenOrderTypes()
    {
        // Only opens while order types are enabled.
        if (!IsOrderTypeEnabled) return;

        // Begin is called before the rows are refreshed so they show the fresh draft rather than
        // leftovers from an earlier open.
        OrderTypes.Begin();
        // Rows are created only when the collection is empty; later opens rely on Refresh alone.
        if (OrderTypeRows.Count == 0)
            foreach (var t in OrderTypes.Types)
                OrderTypeRows.Add(new OrderTypeToggleRow(t, OrderTypeLabel(t), OrderTypes));
        // Needed on every open because reused rows still show the state from the previous open.
        RefreshOrderTypeRows();
        IsOrderTypesDialogOpen = true;
    }

    [RelayCommand]
    private void CloseOrderTypes() => IsOrderTypesDialogOpen = false;

    /// <summary>
    /// Saves the dialog's draft order types and closes the dialog when the
    /// save lands.
    /// </summary>
    [RelayCommand]
    private async Task SaveOrderTypesAsync()
    {
        // When SaveAsync reports false the dialog stays open with the draft intact.
        if (!await OrderTypes.SaveAsync()) return;
        IsOrderTypesDialogOpen = false;
        _toast.ShowSuccess(_l["ordersConfig.orderTypes.saved"]);
        // Saving can change the offered types, the default and their labels, so everything is
        // re-announced.
        OnPropertyChanged(string.Empty);
    }

    /// <summary>
    /// Each row re-reads its state from the draft; no rows are added or removed here.
    /// </summary>
    private void RefreshOrderTypeRows()
    {
        foreach (var r in OrderTypeRows) r.Refresh();
    }

    // ---- Fiscal requirements display toggles --------------------------

    public bool IsMultiCheckEnabled
    {
        get => _modules.IsOrderMultiCheckEnabled;
        set => SaveFlag("order.multicheck.enabled", value, _modules.IsOrderMultiCheckEnabled, _modules.SetOrderMultiCheckEnabled, e => ChecksError = e);
    }

    public bool IsCoursesEnabled
    {
        get => _modules.IsOrderCoursesEnabled;
        set => SaveFlag("order.courses.enabled", value, _modules.IsOrderCoursesEnabled, _modules.SetOrderCoursesEnabled, e => ChecksError = e);
    }

    public bool IsSplitReceiptEnabled
    {
        get => _modules.IsOrderSplitReceiptEnabled;
        set => SaveFlag("order.splitreceipt.enabled", value, _modules.IsOrderSplitReceiptEnabled, _modules.SetOrderSplitReceiptEnabled, e => ChecksError = e);
    }

    public bool IsPaymentFirstRequired
    {
        get => _modules.IsOrderRequirePaymentFirst;
        set => SaveFlag("order.require.payment.first", value, _modules.IsOrderRequirePaymentFirst, _modules.SetOrderRequirePaymentFirst, e => ChecksError = e);
    }

    public bool IsOverpayEnabled
    {
        get => _modules.IsOrderOverpayEnabled;
        set
        {
            SaveFlag("order.overpay.enabled", value, _modules.IsOrderOverpayEnabled, _modules.SetOrderOverpayEnabled, e => ChecksError = e);
            // Runs even when SaveFlag skipped the change, so the choices load the first time
            // overpay is seen enabled here without a loaded list.
            if (value && _overpayModifiers is null)
                Fire(LoadOverpayModifiersAsync());
        }
    }

    /// <summary>
    /// The card is country-specific (NIP is a Polish field), so on another
    /// country's outlet it is not shown at all.
    /// </summary>
    public bool IsNipRowVisible => Countries.SupportsNip(_modules.CountryCode);

    public bool IsNipEnabled
    {
        get => _modules.IsOrderNipEnabled;
        set => SaveFlag("order.nip.enabled", value, _modules.IsOrderNipEnabled, _modules.SetOrderNipEnabled, e => ChecksError = e);
    }

    // ---- Display ------------------------------------------------------

    public bool IsWidgetBarEnabled
    {
        get => _modules.IsOrderWidgetBarEnabled;
        set => SaveFlag("order.widgetbar.enabled", value, _modules.IsOrderWidgetBarEnabled, _modules.SetOrderWidgetBarEnabled, e => DisplayError = e);
    }

    /// <summary>
    /// Null means not loaded yet; an empty list means loaded (or failed) with no choices, and the
    /// two properties below tell these apart.
    /// </summary>
    private List<ModifierDto>? _overpayModifiers;

    /// <summary>
    /// The overpayment modifier choices for the row's picker, each showing its
    /// tax rate when it has one.
    /// </summary>
    public IReadOnlyList<ConfigOption<ModifierDto>> OverpayModifierOptions =>
        (_overpayModifiers ?? new List<ModifierDto>())
            .Select(m => new ConfigOption<ModifierDto>(m, m.Tax is null
                ? m.Name
                : $"{m.Name} · {m.Tax.Value.ToString(System.Globalization.CultureInfo.CurrentCulture)}%"))
            .ToList();

    /// <summary>
    /// False while loading, because the null list does not match a Count of 0; true only once an
    /// empty list has been stored.
    /// </summary>
    public bool HasNoOverpayModifiers => _overpayModifiers is { Count: 0 };

    /// <summary>The choice list, still in transit — before a load has settled.</summary>
    public bool IsOverpayModifiersLoading => _overpayModifiers is null;

    /// <summary>
    /// Readies the choice list for the row's dropdown, which fires while being
    /// built — before a load would have begun. Idempotent.
    /// </summary>
    public Task EnsureOverpayModifiersAsync() =>
        _overpayModifiers is null ? LoadOverpayModifiersAsync() : Task.CompletedTask;

    /// <summary>
    /// The chosen modifier lives in ModuleService as an id; the option is found by matching that
    /// id.
    /// </summary>
    public ConfigOption<ModifierDto>? SelectedOverpayModifier
    {
        // Yields null while the list is not loaded or when the stored id is no longer in it.
        get => OverpayModifierOptions.FirstOrDefault(o => o.Value.Id == _modules.OverpayModifierId);
        set
        {
            // An unchanged id, including the echo when the picker binds, is ignored, so no save is
            // made.
            if (value is null || value.Value.Id == _modules.OverpayModifierId) return;
            if (!BeginSave("order.overpay.modifier.id")) return;
            Fire(SaveOverpayModifierAsync(value.Value));
        }
    }

    /// <summary>
    /// Loads the modifiers the overpayment can use — each carries its own tax,
    /// so the choice list needs no further lookup. A failure leaves the list
    /// empty.
    /// </summary>
    private async Task LoadOverpayModifiersAsync()
    {
        // ChargeLineChoices receives the current id along with all modifiers to build the choice
        // list.
        var all = await _modifierApi.GetAllAsync();
        // A failed fetch leaves an empty list, so the picker shows its "no modifiers" state
        // instead of loading forever.
        _overpayModifiers = all.IsSuccess
            ? ServiceModifiers.ChargeLineChoices(all.Data ?? new List<ModifierDto>(), _modules.OverpayModifierId)
            : new List<ModifierDto>();
        OnPropertyChanged(nameof(OverpayModifierOptions));
        OnPropertyChanged(nameof(SelectedOverpayModifier));
        OnPropertyChanged(nameof(HasNoOverpayModifiers));
        OnPropertyChanged(nameof(IsOverpayModifiersLoading));
    }

    private async Task SaveOverpayModifierAsync(ModifierDto modifier)
    {
        ChecksError = null;
        // Applied before the writes; a missing tax rate is passed as 0.
        _modules.SetOverpayModifier(modifier.Id, modifier.Name, modifier.TaxId, modifier.Tax?.Value ?? 0m);
        try
        {
            // The modifier is stored across four keys, all written concurrently; a null tax id is
            // written as an empty string.
            var tasks = new[]
            {
                _settings.UpsertOrganizationSettingAsync(new UpsertSettingRequest(
                    "order.overpay.modifier.id", modifier.Id.ToString())),
                _settings.UpsertOrganizationSettingAsync(new UpsertSettingRequest(
                    "order.overpay.modifier.name", modifier.Name)),
                _settings.UpsertOrganizationSettingAsync(new UpsertSettingRequest(
                    "order.overpay.modifier.taxid", modifier.TaxId?.ToString() ?? string.Empty)),
                _settings.UpsertOrganizationSettingAsync(new UpsertSettingRequest(
                    "order.overpay.modifier.taxrate",
                    (modifier.Tax?.Value ?? 0m).ToString(System.Globalization.CultureInfo.InvariantCulture)))
            };
            // WhenAll waits for every write before any result is checked.
            await Task.WhenAll(tasks);
            // Any single failed write counts as a failed save.
            if (tasks.Any(t => !t.Result.IsSuccess))
            {
                // On failure the module is cleared to no modifier, not restored to the previous
                // choice.
                _modules.SetOverpayModifier(null, null, null, 0m);
                ChecksError = _l["ordersConfig.error"];
            }
        }
        finally
        {
            // The guard uses the id key, matching what the setter claimed with BeginSave.
            EndSave("order.overpay.modifier.id");
            OnPropertyChanged(nameof(SelectedOverpayModifier));
        }
    }

    // ---- Payment methods ----------------------------------------------

    private static readonly (PaymentMethod Method, string Key)[] PaymentMethodItems =
    {
        (PaymentMethod.Cash, "orders.pay.cash"),
        (PaymentMethod.CreditCard, "orders.pay.card"),
        (PaymentMethod.MobilePayment, "orders.pay.online"),
        (PaymentMethod.Deferred, "orders.pay.deferred"),
        (PaymentMethod.Voucher, "orders.pay.voucher")
    };

    /// <summary>
    /// Rebuilt on each dialog open from the module's enabled set, so edits from a cancelled open
    /// are discarded.
    /// </summary>
    public ObservableCollection<PaymentMethodToggleRow> PaymentMethodRows { get; } = new();

    /// <summary>
    /// Labels follow the order of PaymentMethodItems, not the stored order.
    /// </summary>
    public string EnabledPaymentMethodsLabel =>
        string.Join(", ", PaymentMethodItems.Where(x => _modules.EnabledPaymentMethods.Contains(x.Method)).Select(x => _l[x.Key]));

    /// <summary>
    /// Fills the payment-method toggle rows from the enabled methods and opens
    /// the picker.
    /// </summary>
    [RelayCommand]
    private void OpenPaymentMethods()
    {
        // Clearing first keeps the rows one per entry of PaymentMethodItems across repeated opens.
        PaymentMethodRows.Clear();
        foreach (var (method, labelKey) in PaymentMethodItems)
        {
            PaymentMethodRows.Add(new PaymentMethodToggleRow(
                method,
                _l[labelKey],
                _modules.EnabledPaymentMethods.Contains(method),
                OnPaymentMethodToggled));
        }
        // Applies the lock and the save-button state for the rows just built, before any toggle
        // happens.
        OnPaymentMethodToggled(); // enforce the one payment method minimum on open
        PaymentMethodsError = null;
        IsPaymentMethodsDialogOpen = true;
    }

    /// <summary>
    /// Passed to every row as its toggle callback and recomputed across all rows on each change.
    /// </summary>
    private void OnPaymentMethodToggled()
    {
        // At least one payment method must stay enabled. Locks the last one so it
        // can't be toggled off rather than accepting an empty selection.
        var onCount = PaymentMethodRows.Count(r => r.IsOn);
        foreach (var row in PaymentMethodRows)
        {
            // With three methods on, none is locked; with one on, only that row is locked; with
            // none on, nothing is locked and CanSavePaymentMethods keeps Save disabled.
            row.IsLocked = row.IsOn && onCount == 1;
        }
        // Save's enabled state depends on the row states, which the command cannot observe by
        // itself.
        SavePaymentMethodsCommand.NotifyCanExecuteChanged();
    }

    [RelayCommand]
    private void ClosePaymentMethods() => IsPaymentMethodsDialogOpen = false;

    /// <summary>
    /// Blocks a double save and an empty selection.
    /// </summary>
    private bool CanSavePaymentMethods() => !IsSavingPaymentMethods && PaymentMethodRows.Any(r => r.IsOn);

    [RelayCommand(CanExecute = nameof(CanSavePaymentMethods))]
    private async Task SavePaymentMethodsAsync()
    {
        IsSavingPaymentMethods = true;
        PaymentMethodsError = null;
        try
        {
            // The chosen set is taken from the dialog rows, not from the module.
            var chosen = PaymentMethodRows.Where(r => r.IsOn).Select(r => r.Method).ToHashSet();
            // Methods are stored as their integer values joined by commas; methods with values 1
            // and 3 give "1,3".
            var value = string.Join(",", chosen.Select(m => (int)m));

            var result = await _settings.UpsertOrganizationSettingAsync(
                new UpsertSettingRequest("order.payment.methods", value));
            if (result.IsSuccess)
            {
                // The module is updated only after the server accepts, so a failed save leaves the
                // enabled methods unchanged and the dialog open with the error.
                _modules.SetEnabledPaymentMethods(chosen);
                IsPaymentMethodsDialogOpen = false;
                _toast.ShowSuccess(_l["ordersConfig.paymentMethods.saved"]);
                OnPropertyChanged(nameof(EnabledPaymentMethodsLabel));
            }
            else
            {
                PaymentMethodsError = result.ErrorMessage ?? _l["ordersConfig.error"];
            }
        }
        finally
        {
            IsSavingPaymentMethods = false;
        }
    }

    // ---- Printing -----------------------------------------------------

    private List<PrinterConfigDto> _printers = new();
    /// <summary>
    /// Printer ids are kept as Guid text to match the stored setting values; null means no printer.
    /// </summary>
    private string? _receiptPrinterId;
    private string? _preCheckPrinterId;
    private bool _preCheckBigNumber;
    /// <summary>
    /// The whole print-settings record, needed because each update resends every field of it.
    /// </summary>
    private OrgPrintSettingsDto? _printSettings;
    /// <summary>
    /// The committed footer blocks; the editor works on separate rows and writes back only on save.
    /// </summary>
    private List<ReceiptFooterBlockDto> _footerBlocks = new();

    /// <summary>
    /// Called after each load; the option collection is cleared and refilled so bound pickers keep
    /// the same instance.
    /// </summary>
    private void RebuildPrinterOptions()
    {
        PrinterOptions.Clear();
        // The "none" entry carries a null value so it matches a null id in OptionFor.
        PrinterOptions.Add(new ConfigOption<Guid?>(null, _l["ordersConfig.receiptPrinter.none"]));
        foreach (var p in _printers)
            PrinterOptions.Add(new ConfigOption<Guid?>(p.Id, p.Name));
    }

    /// <summary>
    /// The printer choices for the receipt and pre-check pickers, led by "none".
    /// </summary>
    public ObservableCollection<ConfigOption<Guid?>> PrinterOptions { get; } = new();

    /// <summary>
    /// A null id matches the "none" option because null equals null; an id that matches no printer,
    /// such as a removed one, falls back to the first option, which is also "none".
    /// </summary>
    private ConfigOption<Guid?>? OptionFor(string? id) =>
        PrinterOptions.FirstOrDefault(o => o.Value?.ToString() == id) ?? PrinterOptions.FirstOrDefault();

    /// <summary>
    /// An id with no matching loaded printer shows the "none" label.
    /// </summary>
    public string ReceiptPrinterSummary => PrinterName(_receiptPrinterId) ?? _l["ordersConfig.receiptPrinter.none"];

    public string PreCheckPrinterSummary => PrinterName(_preCheckPrinterId) ?? _l["ordersConfig.preCheckPrinter.none"];

    private string? PrinterName(string? id) =>
        _printers.FirstOrDefault(p => p.Id.ToString() == id)?.Name;

    /// <summary>
    /// The receipt and pre-check pickers share PrinterOptions but each maps its own stored id.
    /// </summary>
    public ConfigOption<Guid?>? SelectedReceiptPrinter
    {
        get => OptionFor(_receiptPrinterId);
        set
        {
            // Guids are compared as text, the form in which the id is stored.
            if (value is null || value.Value?.ToString() == _receiptPrinterId) return;
            if (!BeginSave("order.receipt.printer")) return;
            Fire(SaveReceiptPrinterAsync(value.Value));
        }
    }

    /// <summary>
    /// Choosing "none" arrives as a null id and is written as an empty string.
    /// </summary>
    private async Task SaveReceiptPrinterAsync(Guid? id)
    {
        ReceiptPrinterError = null;
        // Set before the request so the summary and preview can follow the new printer right away.
        _receiptPrinterId = id?.ToString(); // optimistic
        try
        {
            var result = await _settings.UpsertOrganizationSettingAsync(
                new UpsertSettingRequest("order.receipt.printer", _receiptPrinterId ?? string.Empty));
            if (result.IsSuccess)
            {
                _toast.ShowSuccess(_l["ordersConfig.receiptPrinter.saved"]);
            }
            else
            {
                ReceiptPrinterError = result.ErrorMessage ?? _l["ordersConfig.receiptPrinter.error"];
                // A failed save leaves no receipt printer selected rather than the previous one.
                _receiptPrinterId = null; // fall back to none on save failure
            }
        }
        finally
        {
            EndSave("order.receipt.printer");
            OnPropertyChanged(nameof(SelectedReceiptPrinter));
            OnPropertyChanged(nameof(ReceiptPrinterSummary));
            // The preview's line width comes from this printer's paper width, so a printer change
            // re-wraps the footer.
            RebuildFooterPreview(); // the paper width just changed under the footer
            OnPropertyChanged(nameof(ReceiptPaperWidthMm));
        }
    }

    /// <summary>
    /// Mirrors the receipt picker, without the footer preview, since the pre-check printer does not
    /// affect it.
    /// </summary>
    public ConfigOption<Guid?>? SelectedPreCheckPrinter
    {
        get => OptionFor(_preCheckPrinterId);
        set
        {
            if (value is null || value.Value?.ToString() == _preCheckPrinterId) return;
            if (!BeginSave("order.precheck.printer")) return;
            Fire(SavePreCheckPrinterAsync(value.Value));
        }
    }

    /// <summary>
    /// Same optimistic flow as SaveReceiptPrinterAsync; a failure also falls back to none.
    /// </summary>
    private async Task SavePreCheckPrinterAsync(Guid? id)
    {
        PreCheckPrinterError = null;
        _preCheckPrinterId = id?.ToString(); // optimistic
        try
        {
            var result = await _settings.UpsertOrganizationSettingAsync(
                new UpsertSettingRequest("order.precheck.printer", _preCheckPrinterId ?? string.Empty));
            if (result.IsSuccess)
            {
                _toast.ShowSuccess(_l["ordersConfig.preCheckPrinter.saved"]);
            }
            else
            {
                PreCheckPrinterError = result.ErrorMessage ?? _l["ordersConfig.preCheckPrinter.error"];
                _preCheckPrinterId = null;
            }
        }
        finally
        {
            EndSave("order.precheck.printer");
            OnPropertyChanged(nameof(SelectedPreCheckPrinter));
            OnPropertyChanged(nameof(PreCheckPrinterSummary));
        }
    }

    /// <summary>
    /// This toggle uses no save guard and no revert; the value changes locally at once.
    /// </summary>
    public bool IsPreCheckBigNumber
    {
        get => _preCheckBigNumber;
        set
        {
            if (value == _preCheckBigNumber) return;
            _preCheckBigNumber = value;
            OnPropertyChanged();
            // The reply is not inspected; only a faulted task reaches the user, through Fire's
            // error toast.
            Fire(_settings.UpsertOrganizationSettingAsync(
                new UpsertSettingRequest("order.precheck.bignumber", value ? "true" : "false")));
        }
    }

    /// <summary>
    /// Read from the committed blocks, not from the editor rows.
    /// </summary>
    public bool HasFooterBlocks => _footerBlocks.Count > 0;

    public IReadOnlyList<ReceiptFooterBlockDto> FooterBlocks => _footerBlocks;

    /// <summary>
    /// Shows the count followed by the localized word, so three blocks give "3 " plus the count
    /// text.
    /// </summary>
    public string FooterBlocksSummary => _footerBlocks.Count == 0
        ? _l["ordersConfig.footerBlocks.none"]
        : $"{_footerBlocks.Count} {_l["ordersConfig.footerBlocks.count"]}";

    /// <summary>
    /// Rebuilt whole by RebuildFooterPreview; it holds wrapped lines, not blocks.
    /// </summary>
    public ObservableCollection<FooterPreviewLine> FooterPreview { get; } = new();

    /// <summary>
    /// Editable copies of the blocks; changing them does not touch _footerBlocks until Save.
    /// </summary>
    public ObservableCollection<FooterBlockEditRow> FooterEditRows { get; } = new();

    /// <summary>
    /// The receipt printer's paper width, for the preview's wrap estimate — null
    /// while no printer is chosen or the choice has not loaded yet.
    /// </summary>
    public int? ReceiptPaperWidthMm => _printers
        .FirstOrDefault(p => p.Id.ToString() == _receiptPrinterId)?.PaperWidthMm;

    /// <summary>
    /// Character columns the paper holds: 58mm → 32, 80mm → 48, other widths
    /// estimated from the paper size. No printer or no width falls back to 32.
    /// </summary>
    private int ReceiptLineWidth => (ReceiptPaperWidthMm ?? 0) switch
    {
        0 => 32,
        58 => 32,
        80 => 48,
        var mm => (int)(mm * 0.82 * 8 / 12)
    };

    /// <summary>
    /// Re-estimates the preview lines from the current text, alignment and
    /// paper.
    /// </summary>
    private void RebuildFooterPreview()
    {
        // Rebuilt from scratch after each load, printer change or block change.
        FooterPreview.Clear();
        // An 80 mm printer gives 48 columns; a 76 mm one gives 76 × 0.82 × 8 / 12 = 41.5,
        // truncated to 41.
        var width = ReceiptLineWidth;
        foreach (var block in _footerBlocks)
        {
            // Large blocks get half the columns, so 48 becomes 24; each wrapped line keeps its
            // block's alignment and size.
            foreach (var wrapped in WordWrap(block.Text, block.FontSize == FooterBlockFontSize.Large ? width / 2 : width))
                FooterPreview.Add(new FooterPreviewLine(wrapped, block.Alignment, block.FontSize));
        }
        // Both summaries depend on the block count, which may have just changed.
        OnPropertyChanged(nameof(HasFooterBlocks));
        OnPropertyChanged(nameof(FooterBlocksSummary));
    }

    /// <summary>
    /// Hard wrap at <paramref name="width"/> characters, preferring the last
    /// space inside the window; a word longer than the window is broken raw.
    /// </summary>
    internal static IEnumerable<string> WordWrap(string? text, int width)
    {
        // Empty text or a non-positive width gives one line holding the text unchanged (null
        // becomes empty), so an empty block still takes one preview line.
        if (string.IsNullOrEmpty(text) || width <= 0)
        {
            yield return text ?? string.Empty;
            yield break;
        }

        var s = text;
        var start = 0;
        // Each pass emits one line and moves start past it.
        while (start < s.Length)
        {
            // The rest fits, so it is emitted as the last line.
            if (s.Length - start <= width)
            {
                yield return s[start..];
                yield break;
            }

            // breakAt is the first index past the window; with "hello world foo" and width 8,
            // start 0 gives breakAt 8.
            var breakAt = start + width;
            // The search runs backward from breakAt − 1 over exactly width characters; in the
            // example it finds the space at 5, emitting "hello" and moving start to 6.
            var sp = s.LastIndexOf(' ', breakAt - 1, breakAt - start);
            // A space at start itself is not accepted, since that would yield an empty line; the
            // word is broken raw instead.
            if (sp > start)
            {
                yield return s[start..sp];
                start = sp + 1;
            }
            else
            {
                // Without a usable space the line is cut at exactly width characters.
                yield return s[start..breakAt];
                start = breakAt;
            }
        }
    }

    /// <summary>
    /// Raised by RefreshFooterEditRows whenever rows are added or removed.
    /// </summary>
    public bool HasNoFooterEditRows => FooterEditRows.Count == 0;

    /// <summary>
    /// Copies each committed block into an edit row; closing without saving leaves the committed
    /// blocks as they were.
    /// </summary>
    [RelayCommand]
    private void OpenFooterEditor()
    {
        FooterEditRows.Clear();
        foreach (var block in _footerBlocks)
            FooterEditRows.Add(new FooterBlockEditRow(this) { Text = block.Text, Alignment = block.Alignment, FontSize = block.FontSize });
        // Sets first and last flags on the copied rows before the editor shows.
        RefreshFooterEditRows();
        IsFooterEditorOpen = true;
    }

    [RelayCommand]
    private void AddFooterBlock()
    {
        // The new row starts blank; if it stays blank it is dropped on save.
        FooterEditRows.Add(new FooterBlockEditRow(this));
        RefreshFooterEditRows();
    }

    internal void RemoveFooterBlock(FooterBlockEditRow row)
    {
        FooterEditRows.Remove(row);
        RefreshFooterEditRows();
    }

    /// <summary>
    /// A delta of −1 moves up and +1 moves down; a row not found, or a target outside the list,
    /// such as the first row moved up, is ignored.
    /// </summary>
    internal void MoveFooterBlock(FooterBlockEditRow row, int delta)
    {
        var from = FooterEditRows.IndexOf(row);
        var to = from + delta;
        if (from < 0 || to < 0 || to >= FooterEditRows.Count) return;
        FooterEditRows.Move(from, to);
        RefreshFooterEditRows();
    }

    /// <summary>
    /// Called after every add, remove or move, since any of them can change which rows are first
    /// and last.
    /// </summary>
    private void RefreshFooterEditRows()
    {
        // Each row is told whether it sits at the top or the bottom of the list.
        for (var i = 0; i < FooterEditRows.Count; i++)
            FooterEditRows[i].SetPosition(first: i == 0, last: i == FooterEditRows.Count - 1);
        OnPropertyChanged(nameof(HasNoFooterEditRows));
    }

    [RelayCommand]
    private void CloseFooterEditor() => IsFooterEditorOpen = false;

    [RelayCommand]
    private async Task SaveFooterBlocksAsync()
    {
        // Blank rows are dropped and text is trimmed; the order of the rows is kept.
        var blocks = FooterEditRows
            .Where(b => !string.IsNullOrWhiteSpace(b.Text))
            .Select(b => new ReceiptFooterBlockDto(b.Text.Trim(), b.Alignment, b.FontSize))
            .ToArray();
        // The dialog closes before the save; a failure is reported only by
        // SavePrintSettingsAsync's error toast.
        IsFooterEditorOpen = false;
        await ApplyFooterBlocksAsync(blocks);
    }

    /// <summary>
    /// Optimistically adopts the blocks, rebuilds the preview and persists them
    /// into the org print settings.
    /// </summary>
    public async Task ApplyFooterBlocksAsync(IReadOnlyList<ReceiptFooterBlockDto> blocks)
    {
        // Adopted locally first, so the preview changes even when the later save fails or never
        // happens.
        _footerBlocks = blocks.ToList();
        RebuildFooterPreview();
        OnPropertyChanged(nameof(FooterBlocks));

        // Without loaded print settings there is no record to update, so the blocks stay local
        // only.
        if (_printSettings is null) return;
        // An empty list is sent as null, the same form LoadAsync maps back to an empty list.
        await SavePrintSettingsAsync(_printSettings with
        {
            OrderFooterBlocks = _footerBlocks.Count > 0 ? _footerBlocks.ToArray() : null
        });
    }

    /// <summary>
    /// Persists <paramref name="next"/> and adopts the server's echo. Returns
    /// false (and toasts the error) when the save is refused, so the caller can keep
    /// its optimistic UI in step with what the server actually took.
    /// </summary>
    private async Task<bool> SavePrintSettingsAsync(OrgPrintSettingsDto next)
    {
        // Every field is sent, so any field except the one edited is resent with its cached value.
        var result = await _printerApi.UpdateSettingsAsync(new UpdateOrgPrintSettingsRequest(
            next.KitchenPrintEnabled,
            next.KdsLabels,
            next.FooterBlocks,
            next.HeaderBlocks,
            next.KdsHeaderBlocks,
            next.OrderFooterBlocks,
            next.DailyReportEnforced,
            next.MarketplacePaymentForm));

        // Only a reply with data replaces the cache; on a refusal the previous record stays and
        // the getters report the old values.
        if (result.IsSuccess && result.Data is { } data)
        {
            _printSettings = data;
            _toast.ShowSuccess(_l["settings.printers.savedSuccess"]);
        }
        else
        {
            // The server's message is preferred over the generic text.
            _toast.ShowError(result.ErrorMessage ?? _l["settings.printers.savedError"]);
        }

        // Re-read the bound values whether the save landed or not, so a
        // refused write snaps the controls back.
        OnPropertyChanged(nameof(IsDailyReportEnforced));
        // These two controls read straight from _printSettings, so re-raising them snaps a refused
        // change back.
        OnPropertyChanged(nameof(SelectedMarketplaceForm));

        return result.IsSuccess;
    }

    /// <summary>
    /// The save's finally clause is what keeps a failed write from stranding
    /// its row on a spinner.
    /// </summary>
    private async Task SavePrintSettingsOnceAsync(string guardKey, OrgPrintSettingsDto next)
    {
        // Pairs with the BeginSave that the daily-report and marketplace setters make with the
        // same key.
        try
        {
            await SavePrintSettingsAsync(next);
        }
        finally
        {
            EndSave(guardKey);
        }
    }

    /// <summary>
    /// False until LoadAsync has stored print settings.
    /// </summary>
    public bool HasPrintSettings => _printSettings is not null;
    /// <summary>
    /// The guard key is the property name, the same token the setter passes to BeginSave.
    /// </summary>
    public bool IsSavingDailyReportEnforced => IsSaving(nameof(IsDailyReportEnforced));
    public bool IsSavingMarketplaceForm => IsSaving(nameof(SelectedMarketplaceForm));
    // ---- Fiscal day (daily report) ------------------------------------

    private FiscalDayStatusDto? _fiscalDay;
    /// <summary>
    /// Null until a heartbeat is read; a null heartbeat keeps the fiscal card hidden.
    /// </summary>
    private AgentHeartbeatDto? _heartbeat;

    /// <summary>
    /// The first printer with the fiscal role that is active; inactive fiscal printers are ignored.
    /// </summary>
    private PrinterConfigDto? FiscalConfig => _printers
        .FirstOrDefault(c => c.Role == PrinterRole.Fiscal && c.IsActive);

    /// <summary>
    /// The fiscal card shows only when an active fiscal printer is configured
    /// and its agent reports it connected.
    /// </summary>
    public bool IsFiscalCardVisible =>
        FiscalConfig is not null && (_heartbeat?.IsConnected ?? false);

    /// <summary>
    /// An em dash stands for a status not yet loaded or failed to load.
    /// </summary>
    public string FiscalDaySummary => _fiscalDay is null
        ? "—"
        : _l[_fiscalDay.IsDayOpen ? "fiscalday.settings.dayOpen" : "fiscalday.settings.dayClosed"];

    /// <summary>
    /// The report time is converted to local time and shown in a fixed invariant format; " · #" and
    /// the number follow only when the number is non-empty.
    /// </summary>
    public string LastReportText => _fiscalDay?.LastReportAt is not { } reportAt
        ? "—"
        : reportAt.ToLocalTime().ToString("yyyy-MM-dd HH:mm", System.Globalization.CultureInfo.InvariantCulture)
          + (_fiscalDay.LastReportNumber is { Length: > 0 } n ? " · #" + n : string.Empty);


    /// <summary>
    /// Whether the daily fiscal report is enforced; on until the print
    /// settings have loaded.
    /// </summary>
    public bool IsDailyReportEnforced
    {
        // Defaults to true until the print settings load.
        get => _printSettings?.DailyReportEnforced ?? true;
        set
        {
            // Ignored before the settings load, so the unsaved default of true cannot be written
            // back.
            if (_printSettings is null || value == _printSettings.DailyReportEnforced) return;
            if (!BeginSave(nameof(IsDailyReportEnforced))) return;
            Fire(SavePrintSettingsOnceAsync(nameof(IsDailyReportEnforced),
                _printSettings with { DailyReportEnforced = value }));
        }
    }

    /// <summary>The form row belongs to a deliveries workflow, so it shows only
    /// while deliveries are enabled.</summary>
    public bool IsMarketplaceRowVisible => _modules.IsDeliveryEnabled;

    /// <summary>
    /// One option per enum member, labelled by a key built from the member's name.
    /// </summary>
    public IReadOnlyList<ConfigOption<MarketplaceFiscalPaymentForm>> MarketplaceFormOptions =>
        Enum.GetValues<MarketplaceFiscalPaymentForm>()
            .Select(f => new ConfigOption<MarketplaceFiscalPaymentForm>(
                f, _l[$"fiscalday.settings.marketplaceForm.{f}"]))
            .ToList();

    /// <summary>
    /// Like the daily-report toggle, it saves through the whole print-settings record under a
    /// property-name guard.
    /// </summary>
    public ConfigOption<MarketplaceFiscalPaymentForm>? SelectedMarketplaceForm
    {
        get
        {
            // Card is shown until the print settings load.
            var form = _printSettings?.MarketplacePaymentForm ?? MarketplaceFiscalPaymentForm.Card;
            return MarketplaceFormOptions.FirstOrDefault(o => o.Value == form);
        }
        set
        {
            // Ignored while settings are not loaded or when the form is unchanged.
            if (value is null || _printSettings is null || value.Value == _printSettings.MarketplacePaymentForm) return;
            if (!BeginSave(nameof(SelectedMarketplaceForm))) return;
            Fire(SavePrintSettingsOnceAsync(nameof(SelectedMarketplaceForm),
                _printSettings with { MarketplacePaymentForm = value.Value }));
        }
    }

    /// <summary>
    /// Switches to the in-progress text while a close is running, through the
    /// NotifyPropertyChangedFor on IsClosingDay.
    /// </summary>
    public string CloseFiscalDayLabel =>
        _l[IsClosingDay ? "fiscalday.settings.closing" : "fiscalday.settings.close"];

    /// <summary>
    /// A failed fetch keeps the previous status, but both labels are re-raised anyway.
    /// </summary>
    private async Task LoadFiscalDayAsync()
    {
        var result = await _printerApi.GetFiscalDayStatusAsync();
        // A successful reply with no data clears the status, and the labels show an em dash.
        if (result.IsSuccess) _fiscalDay = result.Data;
        OnPropertyChanged(nameof(FiscalDaySummary));
        OnPropertyChanged(nameof(LastReportText));
    }

    /// <summary>
    /// Disables the command while a close is running, re-evaluated through
    /// NotifyCanExecuteChangedFor on IsClosingDay.
    /// </summary>
    private bool CanCloseFiscalDay() => !IsClosingDay;

    /// <summary>
    /// Issues the close-day job, then polls it for its outcome.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanCloseFiscalDay))]
    private async Task CloseFiscalDayAsync()
    {
        // Set first so a second click is refused for the whole run, polling included.
        IsClosingDay = true;
        try
        {
            // The signed-in user's name goes along as the report's operator.
            var u = _profile.CurrentUser;
            // Joining and trimming keeps a single name when the other part is empty; no signed-in
            // user sends a null operator.
            var operatorTag = u is null ? null : $"{u.FirstName} {u.LastName}".Trim();
            // The request carries the local current time.
            var queued = await _printerApi.CloseFiscalDayAsync(new FiscalReportJobData(DateTime.Now, operatorTag));
            // Zero queued jobs is treated as failure, since there would be nothing to wait for.
            if (!queued.IsSuccess || queued.Data is null or { Count: 0 })
            {
                _toast.ShowError(queued.ErrorMessage ?? _l["fiscalday.settings.failed"]);
                return;
            }

            // The one request may have queued several jobs — poll each to its
            // outcome and report the first error.
            string? firstError = null;
            // Jobs are polled one after another, and all are polled even after one has failed.
            foreach (var job in queued.Data)
            {
                // Only the first error is kept for the toast; later ones are dropped.
                var err = await PollCloseDayJobAsync(job.Id);
                firstError ??= err;
            }

            if (firstError is not null)
                _toast.ShowError(firstError);
            else
                _toast.ShowSuccess(_l["fiscalday.settings.success"]);
            // Reloaded after success or failure so the open/closed state and last report reflect
            // what the printer did.
            await LoadFiscalDayAsync();
        }
        finally
        {
            IsClosingDay = false;
        }
    }

    /// <summary>
    /// Returns null when the job completes, its error or a generic message when it fails, and the
    /// generic message once attempts run out.
    /// </summary>
    private async Task<string?> PollCloseDayJobAsync(Guid jobId)
    {
        // Thirty attempts with a 1.5 s wait before each give at least 45 s before giving up.
        for (var attempt = 0; attempt < 30; attempt++)
        {
            // The wait comes first, so a job is first checked 1.5 s after it was queued.
            await Task.Delay(1500);
            var status = await _printerApi.GetJobByIdAsync(jobId);
            // A failed status request or a job still pending uses up an attempt and polling goes
            // on.
            if (status.IsSuccess && status.Data is not null)
            {
                if (status.Data.Status == PrintJobStatus.Completed) return null;
                if (status.Data.Status == PrintJobStatus.Failed)
                    return status.Data.ErrorMessage ?? _l["fiscalday.settings.failed"];
            }
        }
        // Reached only when the job never reached Completed or Failed within the attempts.
        return _l["fiscalday.settings.failed"];
    }

    // ---- Save plumbing ------------------------------------------------

    [ObservableProperty] private string? _fieldsError;
    /// <summary>
    /// Each section has its own error property, chosen by the setError lambda each flag setter
    /// passes to SaveFlag.
    /// </summary>
    [ObservableProperty] private string? _checksError;
    [ObservableProperty] private string? _displayError;
    [ObservableProperty] private bool _isOrderTypesDialogOpen;
    [ObservableProperty] private bool _isPaymentMethodsDialogOpen;
    /// <summary>
    /// The Save button re-checks CanSavePaymentMethods whenever this flips.
    /// </summary>
    [ObservableProperty, NotifyCanExecuteChangedFor(nameof(SavePaymentMethodsCommand))]
    private bool _isSavingPaymentMethods;
    [ObservableProperty] private string? _paymentMethodsError;
    [ObservableProperty] private string? _receiptPrinterError;
    [ObservableProperty] private string? _preCheckPrinterError;

    [ObservableProperty] private bool _isFooterEditorOpen;

    /// <summary>
    /// One flag drives the command's enabled state and the button label together.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(CloseFiscalDayCommand))]
    [NotifyPropertyChangedFor(nameof(CloseFiscalDayLabel))]
    private bool _isClosingDay;

    /// <summary>
    /// True while one of this page's modal dialogs is open.
    /// </summary>
    public bool IsAnyDialogOpen => IsOrderTypesDialogOpen || IsPaymentMethodsDialogOpen || IsFooterEditorOpen;

    /// <summary>
    /// These generated change hooks keep the derived IsAnyDialogOpen in step with each dialog flag.
    /// </summary>
    partial void OnIsOrderTypesDialogOpenChanged(bool value) => OnPropertyChanged(nameof(IsAnyDialogOpen));

    partial void OnIsPaymentMethodsDialogOpenChanged(bool value) => OnPropertyChanged(nameof(IsAnyDialogOpen));

    partial void OnIsFooterEditorOpenChanged(bool value) => OnPropertyChanged(nameof(IsAnyDialogOpen));

    /// <summary>Saves a boolean org setting, skipping an unchanged value and a
    /// key whose save is already in flight.</summary>
    private void SaveFlag(string key, bool value, bool current, Action<bool> apply, Action<string?> setError)
    {
        // The current value is read from the module before the call, so a control echoing its own
        // value causes no save.
        if (value == current) return;
        // A change made while this key's save is in flight is dropped.
        if (!BeginSave(key)) return;
        // The save runs in the background; the setter returns at once.
        Fire(SaveFlagAsync(key, value, apply, setError));
    }

    /// <summary>
    /// The setting is written as "true" or "false" under the given key.
    /// </summary>
    private async Task SaveFlagAsync(string key, bool value, Action<bool> apply, Action<string?> setError)
    {
        setError(null);
        // Applied before the request so the toggle and summaries move at once.
        apply(value); // optimistic
        try
        {
            var result = await _settings.UpsertOrganizationSettingAsync(
                new UpsertSettingRequest(key, value ? "true" : "false"));
            if (!result.IsSuccess)
            {
                // A refused write restores the previous value, the inverse of the value that was
                // applied.
                apply(!value); // revert
                setError(result.ErrorMessage ?? _l["ordersConfig.error"]);
            }
        }
        finally
        {
            EndSave(key);
            // Raised after EndSave so the restored value, summaries and saving state all re-read
            // together.
            OnPropertyChanged(string.Empty); // refresh summaries + checked state
        }
    }

    /// <summary>
    /// Runs only when the task faults and shows a generic error toast; a successful or cancelled
    /// task produces nothing, and the continuation runs on the default scheduler.
    /// </summary>
    private void Fire(Task task) => task.ContinueWith(_ => _toast.ShowError(_l["ordersConfig.error"]),
        System.Threading.CancellationToken.None,
        TaskContinuationOptions.OnlyOnFaulted,
        TaskScheduler.Default);

    /// <summary>
    /// Detaches the two handlers attached in the constructor so the module service and draft stop
    /// calling into this instance.
    /// </summary>
    public void Dispose()
    {
        _modules.StateChanged -= OnModulesChanged;
        OrderTypes.PropertyChanged -= OnOrderTypesChanged;
        GC.SuppressFinalize(this);
    }
}
