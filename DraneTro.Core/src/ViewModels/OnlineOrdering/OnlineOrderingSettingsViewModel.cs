/*
 * Holds an organization's editable online-ordering settings, loads them, tracks unsaved changes
 * and writes them back. LoadAsync fetches settings, modifiers, P24 status and the optional
 * organization and SMS usage in parallel. Apply then copies the parsed DTO into observable
 * properties while IsLoading keeps Touch from marking anything dirty. Almost every settings change
 * ends in Touch, which sets IsDirty and re-announces the computed flags. ToDto clamps and trims
 * the fields into the DTO that SaveAsync serializes. Payment choices and delivery zones are edited
 * as drafts that reach the live lists only through ApplyPaymentsEdit or ApplyZoneEdit, and map
 * clicks go either to the selected zone or to the venue location.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.Services.Modules;
using DraneTro.Contracts.Public;
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;


namespace DraneTro.Core.ViewModels.OnlineOrdering;

public partial class OnlineOrderingSettingsViewModel : ObservableObject
{
    private readonly SettingsService _settings;
    private readonly OnlineOrderService _orders;
    private readonly ModifierService _modifiers;
    private readonly IProfileService _profile;
    private readonly ModuleService _modules;
    /// <summary>
    /// The last three services are optional. Without them the venue address is never loaded,
    /// CanTestAddress stays false and SmsUsage stays null.
    /// </summary>
    private readonly OrganizationService? _organizations;
    // Liest das Backend-Geofencing (CheckDeliveryAsync) zum Testen aus
    private readonly PublicOnlineOrderService? _publicOrders;
    private readonly SubscriptionService? _subscriptions;

    public OnlineOrderingSettingsViewModel(
        SettingsService settings,
        OnlineOrderService orders,
        ModifierService modifiers,
        IProfileService profile,
        ModuleService modules,
        OrganizationService? organizations = null,
        PublicOnlineOrderService? publicOrders = null,
        SubscriptionService? subscriptions = null)
    {
        // Optionaler Abruf der eigenen Organisation (für die Karte). Fehlt die
        // Verdrahtung, bleibt der Standort manuell setzbar.
        _subscriptions = subscriptions;
        _settings = settings;
        _orders = orders;
        _modifiers = modifiers;
        _profile = profile;
        _modules = modules;
        _organizations = organizations;
        _publicOrders = publicOrders;
    }

    public bool IsLoggedIn => _profile.IsLoggedIn;
    /// <summary>
    /// Requires both the online ordering module and the ManageOnlineOrdering permission.
    /// </summary>
    public bool CanView => _modules.IsOnlineOrderingEnabled
                           && _profile.HasPermission(Permission.ManageOnlineOrdering);
    public string Slug => _profile.OrganizationSlug;
    public string CountryCode => _modules.CountryCode;
    public int AdultAge => _modules.AdultAge;

    /// <summary>
    /// Starts true so that Touch ignores the property sets made while LoadAsync applies the stored
    /// values.
    /// </summary>
    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty] private string? _error;
    [ObservableProperty] private string? _saveError;
    [ObservableProperty] private bool _isSaving;
    /// <summary>
    /// Set by Touch and cleared by LoadAsync and by a successful SaveAsync. CanSave and
    /// CanPressSave both require it.
    /// </summary>
    [ObservableProperty] private bool _isDirty;
    /// <summary>
    /// True after a successful save, until the next Touch resets it.
    /// </summary>
    [ObservableProperty] private bool _savedOnce;

    /// <summary>§20 Absatz 14: ein Ton, wenn eine neue Onlinebestellung kommt.</summary>
    [ObservableProperty] private bool _newOrderSound = true;

    /// <summary>§17 Absatz 3: Artikel und Optionen mit Altersbeschränkung anzeigen, oder nur die Altersfrage zeigen.</summary>
    [ObservableProperty] private bool _showAdultItems = true;

    /// <summary>§3 Absatz 1: an und aus steht einzeln unter Abholung und Lieferung.</summary>
    [ObservableProperty] private bool _enabled;
    [ObservableProperty] private bool _pickupEnabled = true;
    [ObservableProperty] private bool _deliveryEnabled;

    /// <summary>§19 Absatz 10: welche Zahlarten zur Wahl stehen, je Bestellart.</summary>
    [ObservableProperty] private List<OnlinePaymentChoice> _pickupPayments = new();
    [ObservableProperty] private List<OnlinePaymentChoice> _deliveryPayments = new();
    /// <summary>
    /// Fixed display order. ApplyPaymentsEdit stores the draft sorted by this order.
    /// </summary>
    public static IReadOnlyList<OnlinePaymentChoice> AllPayments { get; } =
        new[] { OnlinePaymentChoice.Cash, OnlinePaymentChoice.Card, OnlinePaymentChoice.Online };
    [ObservableProperty] private decimal _pickupMinimumOrder;

    /// <summary>§26 Absatz 1: Vorbereitungszeit für Vorbestellungen ohne eigenen Wert.</summary>
    [ObservableProperty] private int _defaultPrepMinutes = 20;

    /// <summary>§28 Absatz 3: die Bestellung muss vom Personal innerhalb dieser Zeit angenommen werden.</summary>
    [ObservableProperty] private int _acceptDeadlineMinutes = 10;

    /// <summary>§17 Absatz 1: wie weit im Voraus Bestellungen angenommen werden. Leer heißt ohne Limit.</summary>
    [ObservableProperty] private string _ordersFromText = "0";

    /// <summary>§17 Absatz 1: Bestellung bis so viele Minuten vor Ladenschluss.</summary>
    [ObservableProperty] private int _lastOrderMinutes;

    /// <summary>§20 Absatz 12: 0 heißt keine Begrenzung.</summary>
    [ObservableProperty] private int? _maxItemsPerSlot;

    /// <summary>§13 Absatz 1/2: die Zeile *Lieferung* auf der Bestellung. Als Position, nicht als Aufschlag auf die Artikel.</summary>
    [ObservableProperty] private Guid? _deliveryFeeModifierId;
    /// <summary>
    /// Looks the id up in FeeModifierChoices, so it is null before the choices are loaded or when
    /// the id is not among them.
    /// </summary>
    public ModifierDto? DeliveryFeeModifier =>
        FeeModifierChoices.FirstOrDefault(m => m.Id == DeliveryFeeModifierId);

    /// <summary>§13 Absatz 3: es gibt Zonen mit Liefergebühr, aber keine Position dafür.</summary>
    public bool FeeLineMissing =>
        DeliveryEnabled
        && Zones.Any(z => z.Fee > 0)
        && DeliveryFeeModifierId is null;

    /// <summary>
    /// Like FeeLineMissing, this is refreshed only when Touch announces it.
    /// </summary>
    public bool DeliveryWithoutZones => DeliveryEnabled && Zones.Count == 0;

    [ObservableProperty] private bool _payDeliveryWhenReady;

    [ObservableProperty] private string? _termsUrl = string.Empty;
    [ObservableProperty] private string? _privacyUrl = string.Empty;
    [ObservableProperty] private bool _requireTermsAcceptance = true;
    [ObservableProperty] private string? _termsText = string.Empty;

    // Lieferzonen (§12)
    [ObservableProperty] private List<ZoneRow> _zones = new();

    // §36 Absatz 2: diese Hosts dürfen die Bestellseite einbetten
    [ObservableProperty] private List<string> _embedDomains = new();
    [ObservableProperty] private string _newEmbedDomain = string.Empty;

    /// <summary>
    /// Filled by LoadAsync from ServiceModifiers.ChargeLineChoices. Setting it re-announces
    /// DeliveryFeeModifier.
    /// </summary>
    [ObservableProperty] private List<DraneTro.Contracts.Catalog.ModifierDto> _feeModifierChoices = new();

    [ObservableProperty] private bool _smsEnabled;
    [ObservableProperty] private bool _smsAccepted = true;
    [ObservableProperty] private bool _smsReady = true;
    [ObservableProperty] private bool _smsOutForDelivery = true;
    [ObservableProperty] private bool _smsRejected = true;
    [ObservableProperty] private bool _smsNotCollected;
    [ObservableProperty] private string? _smsSenderName = string.Empty;
    [ObservableProperty] private SmsUsageDto? _smsUsage;

    public const int MaxSmsSenderNameLength = 11;

    /// <summary>§28 Absatz 1: für den Vorlauf, je Art unter Vorbereitungszeit.</summary>
    public const int MinPrepMinutes = 1;

    public const int MaxPrepMinutes = 600;

    public const int MinAcceptDeadlineMinutes = 2;

    public const int MaxAcceptDeadlineMinutes = 120;

    /// <summary>
    /// A null sender name becomes empty text for the input.
    /// </summary>
    private void ApplySms(OnlineSmsSettingsDto sms)
    {
        SmsEnabled = sms.Enabled;
        SmsAccepted = sms.Accepted;
        SmsReady = sms.Ready;
        SmsOutForDelivery = sms.OutForDelivery;
        SmsRejected = sms.Rejected;
        SmsNotCollected = sms.NotCollected;
        SmsSenderName = sms.SenderName ?? string.Empty;
    }

    /// <summary>
    /// A blank sender name is sent as null, and any other name is trimmed.
    /// </summary>
    private OnlineSmsSettingsDto SmsDto() =>
        new(
            SmsEnabled,
            SmsAccepted,
            SmsReady,
            SmsOutForDelivery,
            SmsRejected,
            SmsNotCollected,
            string.IsNullOrWhiteSpace(SmsSenderName) ? null : SmsSenderName.Trim());

    /// <summary>
    /// All requests start before anything is awaited. Only settings, modifiers and P24 are awaited
    /// together. The optional organization and SMS usage tasks are awaited afterwards, and if they
    /// fail their values are just left empty.
    /// </summary>
    public async Task LoadAsync()
    {
        IsLoading = true;
        Error = null;

        var settingsTask = _settings.GetOrganizationAsync();
        var modifiersTask = _modifiers.GetAllAsync();
        var p24Task = _orders.GetP24Async();
        var organizationTask = _organizations?.GetMeAsync();
        var smsUsageTask = _subscriptions?.GetMySmsUsageAsync();
        await Task.WhenAll(settingsTask, modifiersTask, p24Task);

        SmsUsage = smsUsageTask is null ? null : (await smsUsageTask) is { IsSuccess: true, Data: { } u } ? u : null;

        var organization = organizationTask is null ? null : (await organizationTask) is { IsSuccess: true, Data: { } o } ? o : null;
        // Prefers the formatted map line from the address parts, then the plain address, then
        // empty text.
        if (organization is not null)
            VenueAddress = OrganizationAddress.MapLine(
                    organization.CountryCode, organization.AddressParts)
                ?? organization.Address ?? string.Empty;

        // A failed settings request stops here with Error set and IsLoading cleared. The venue
        // address and SMS usage set above stay, and the settings fields keep their previous
        // values.
        if (!settingsTask.Result.IsSuccess)
        {
            Error = settingsTask.Result.ErrorMessage;
            IsLoading = false;
            return;
        }

        var raw = settingsTask.Result.Data?
            .FirstOrDefault(s => s.Key == "online.ordering")?.Value;
        var settings = OnlineOrderingSettingsJson.ParseOrDefault(raw);
        // Apply runs while IsLoading is still true, so the change handlers it triggers call Touch,
        // but Touch returns at once.
        Apply(settings);

        var ton = settingsTask.Result.Data?
            .FirstOrDefault(s => s.Key == "online.sound")?.Value;
        // Nur ausdrücklich false schaltet ab, wer nie gespeichert hat bekommt den Ton
        NewOrderSound = !string.Equals(ton, "false", StringComparison.OrdinalIgnoreCase);

        var adult = settingsTask.Result.Data?
            .FirstOrDefault(s => s.Key == "online.show.adult")?.Value;
        // Same rule as the sound flag: only "false" hides adult items.
        ShowAdultItems = !string.Equals(adult, "false", StringComparison.OrdinalIgnoreCase);

        // Runs after Apply so that the loaded DeliveryFeeModifierId is passed in. A failed
        // modifier request gives an empty list as input.
        FeeModifierChoices = DraneTro.Core.Ordering.ServiceModifiers
            .ChargeLineChoices(modifiersTask.Result.Data ?? new(), new[] { DeliveryFeeModifierId });
        ApplyP24(p24Task.Result.IsSuccess ? p24Task.Result.Data : null);
        // The freshly loaded state counts as unchanged.
        IsDirty = false;
        IsLoading = false;
    }

    private void Apply(OnlineOrderingSettingsDto s)
    {
        Enabled = s.Enabled;
        PickupEnabled = s.PickupEnabled;
        DeliveryEnabled = s.DeliveryEnabled;
        // Lists are copied, so later edits replace instances owned by the view model, not ones
        // inside the DTO.
        PickupPayments = s.PickupPayments.ToList();
        DeliveryPayments = s.DeliveryPayments.ToList();
        PickupMinimumOrder = s.PickupMinimumOrder;
        DefaultPrepMinutes = s.DefaultPrepMinutes;
        AcceptDeadlineMinutes = s.AcceptDeadlineMinutes;
        MaxItemsPerSlot = s.MaxItemsPerSlot;
        // A stored null shows as NoLimitText, "-". A number such as 60 shows as "60".
        OrdersFromText = s.OrdersFromMinutesBeforeOpening is { } from
            ? from.ToString(CultureInfo.InvariantCulture) : NoLimitText;
        LastOrderMinutes = s.LastOrderMinutesBeforeClosing;
        DeliveryFeeModifierId = s.DeliveryFeeModifierId;
        TermsUrl = s.TermsUrl ?? string.Empty;
        PrivacyUrl = s.PrivacyUrl ?? string.Empty;
        RequireTermsAcceptance = s.RequireTermsAcceptance;
        PayDeliveryWhenReady = s.PayDeliveryWhenReady;
        TermsText = s.TermsText ?? string.Empty;
        // Each loaded row forwards any of its property changes to Touch, so editing a listed row
        // in place marks the settings dirty.
        Zones = s.Zones.Select(ZoneRow.From).ToList();
        foreach (var zone in Zones)
            zone.PropertyChanged += (_, _) => Touch();
        VenueLocation = s.VenueLocation;
        // Die Auswahl der Karte zeigte sonst in die alte Liste, die falsche Zone bliebe markiert.
        SelectedZone = null;
        EmbedDomains = s.AllowedEmbedDomains.ToList();
        ApplySms(OnlineGuestSmsRules.Of(s));
    }

    /// <summary>
    /// Payment lists lose duplicates, numbers are clamped to their ranges, and blank texts become
    /// null while others are trimmed. ScheduleAheadDays is always sent as 0. For orders-from, "-"
    /// or empty gives null, "90" gives 90, and text that does not parse gives 0.
    /// </summary>
    public OnlineOrderingSettingsDto ToDto() =>
        new(
            Enabled,
            PickupEnabled,
            DeliveryEnabled,
            PickupPayments.Distinct().ToList(),
            DeliveryPayments.Distinct().ToList(),
            Zones.Select(z => z.ToDto()).ToList(),
            DeliveryFeeModifierId,
            Math.Max(0m, PickupMinimumOrder),
            Math.Clamp(DefaultPrepMinutes, MinPrepMinutes, MaxPrepMinutes),
            Math.Clamp(AcceptDeadlineMinutes, MinAcceptDeadlineMinutes, MaxAcceptDeadlineMinutes),
            ScheduleAheadDays: 0,
            AllowedEmbedDomains: EmbedDomains.ToList(),
            TermsUrl: string.IsNullOrWhiteSpace(TermsUrl) ? null : TermsUrl.Trim(),
            PrivacyUrl: string.IsNullOrWhiteSpace(PrivacyUrl) ? null : PrivacyUrl.Trim(),
            RequireTermsAcceptance: RequireTermsAcceptance,
            TermsText: string.IsNullOrWhiteSpace(TermsText) ? null : TermsText.Trim(),
            PayDeliveryWhenReady: PayDeliveryWhenReady,
            MaxItemsPerSlot: MaxItemsPerSlot,
            OrdersFromMinutesBeforeOpening: TryParseOrdersFrom(OrdersFromText, out var fromMinutes)
                ? fromMinutes : 0,
            LastOrderMinutesBeforeClosing: Math.Clamp(LastOrderMinutes, 0, MaxLastOrderMinutes),
            VenueLocation: VenueLocation,
            Sms: SmsDto());

    /// <summary>§17 Absatz 1: die Änderungen werden gemerkt, *Zuletzt gespeichert* ist nicht mehr wahr (§14 Absatz 2).</summary>
    private void Touch()
    {
        // During loading, setters only mirror stored values, so nothing counts as changed.
        if (IsLoading) return;
        IsDirty = true;
        SavedOnce = false;
        // These computed properties read many fields and zone rows, so Touch announces all of them
        // after any change instead of each setter doing so.
        OnPropertyChanged(nameof(FeeLineMissing));
        OnPropertyChanged(nameof(DeliveryWithoutZones));
        OnPropertyChanged(nameof(CanSave));
        OnPropertyChanged(nameof(CanPressSave));
        OnPropertyChanged(nameof(HasErrors));
        OnPropertyChanged(nameof(SmsInvalid));
        OnPropertyChanged(nameof(ZonesInvalid));
        OnPropertyChanged(nameof(VenueLocationMissing));
        OnPropertyChanged(nameof(MapShapes));
        OnPropertyChanged(nameof(HasDrawnZones));
    }

    [ObservableProperty] private bool _isSavingP24;
    [ObservableProperty] private bool _isTestingP24;
    [ObservableProperty] private string? _p24Error;
    [ObservableProperty] private P24TestResultDto? _p24TestResult;

    public bool HasPayment(OnlineFulfillment f, OnlinePaymentChoice p) =>
        (f == OnlineFulfillment.Pickup ? PickupPayments : DeliveryPayments).Contains(p);

    // Bestelldetails (§25 Absatz 21): die Bezahlung härtet erst mit *Übernehmen*, nicht bei jedem Tippen.
    [ObservableProperty] private OnlineFulfillment? _editingPaymentsFor;
    [ObservableProperty] private List<OnlinePaymentChoice> _paymentsDraft = new();

    public bool CanApplyPayments => PaymentsDraft.Count > 0;

    /// <summary>
    /// The draft is a copy, so toggling it leaves the live list untouched until ApplyPaymentsEdit.
    /// </summary>
    public void BeginEditPayments(OnlineFulfillment f)
    {
        PaymentsDraft = (f == OnlineFulfillment.Pickup ? PickupPayments : DeliveryPayments).ToList();
        EditingPaymentsFor = f;
    }

    public bool DraftHasPayment(OnlinePaymentChoice p) => PaymentsDraft.Contains(p);

    /// <summary>
    /// Builds a new list each time, so the generated setter sees a new instance and re-announces
    /// CanApplyPayments.
    /// </summary>
    public void ToggleDraftPayment(OnlinePaymentChoice p)
    {
        var list = PaymentsDraft.ToList();
        if (!list.Remove(p)) list.Add(p);
        PaymentsDraft = list;
    }

    public bool ApplyPaymentsEdit()
    {
        // Refuses when no edit is open or the draft is empty. A draft of [Online, Cash] is stored
        // as [Cash, Online].
        if (EditingPaymentsFor is not { } f || !CanApplyPayments) return false;
        var list = AllPayments.Where(PaymentsDraft.Contains).ToList();
        if (f == OnlineFulfillment.Pickup) PickupPayments = list;
        else DeliveryPayments = list;
        EditingPaymentsFor = null;
        Touch();
        return true;
    }

    /// <summary>
    /// PaymentsDraft keeps its content until the next BeginEditPayments overwrites it.
    /// </summary>
    public void CancelPaymentsEdit() => EditingPaymentsFor = null;

    // §12: jede Zone ist ein eigenes Bild mit Häkchen zum Löschen, Antippen öffnet sie zum Bearbeiten
    [ObservableProperty] private ZoneRow? _editingZone;

    /// <summary>Die Zeile in <see cref="Zones"/>, die der Entwurf ändert; bei einer neuen Zone null (§12 Absatz 9).</summary>
    private ZoneRow? _editingOriginal;
    /// <summary>
    /// True only while an open draft has no listed original.
    /// </summary>
    public bool IsNewZone => EditingZone is not null && _editingOriginal is null;
    /// <summary>
    /// A radius draft also needs a venue location, since a radius zone cannot be computed without
    /// one.
    /// </summary>
    public bool CanApplyZone => EditingZone?.IsValid == true
                                && (!EditingZone.IsRadius || VenueLocation is not null);
    /// <summary>
    /// For a new zone this is the index it gets when appended, for example 3 when there are three
    /// zones. For an existing zone it is the zone's current position.
    /// </summary>
    public int EditingIndex => _editingOriginal is null
        ? Zones.Count : Zones.IndexOf(_editingOriginal);

    /// <summary>
    /// New zones start as radius zones with an empty name and DefaultRadiusMeters, so they stay
    /// invalid until they are named.
    /// </summary>
    public void BeginAddZone() => Open(new ZoneRow
    {
        Name = string.Empty,
        Kind = DeliveryZoneKind.Radius
    }, null);

    /// <summary>
    /// Edits a clone. The listed row stays unchanged until ApplyZoneEdit copies the draft back, and
    /// CancelZoneEdit just drops the clone.
    /// </summary>
    public void BeginEditZone(ZoneRow zone) => Open(zone.Clone(), zone);

    /// <summary>
    /// Closes any open draft first so its handler is detached. Postal-code drafts have no shape, so
    /// nothing gets selected on the map for them.
    /// </summary>
    private void Open(ZoneRow draft, ZoneRow? original)
    {
        CloseDraft();
        _editingOriginal = original;
        draft.PropertyChanged += OnDraftChanged;
        EditingZone = draft;
        SelectedZone = draft.IsPostalCodes ? null : draft;
        OnPropertyChanged(nameof(IsNewZone));
        OnPropertyChanged(nameof(CanApplyZone));
        OnPropertyChanged(nameof(EditingIndex));
    }

    /// <summary>§12 Absatz 9: die Zone wird erst jetzt in die Liste geschrieben, davor ist sie Entwurf.</summary>
    public bool ApplyZoneEdit()
    {
        // For an existing zone, CopyFrom writes each field into the listed row, whose Touch
        // handler fires for each changed field. For a new zone, a clone rather than the draft
        // itself is appended, so the OnDraftChanged handler does not travel into the list. The
        // list is replaced by a new instance so that its setter raises the change.
        if (EditingZone is not { } draft || !CanApplyZone) return false;
        if (_editingOriginal is { } original) original.CopyFrom(draft);
        else
        {
            var added = draft.Clone();
            added.PropertyChanged += (_, _) => Touch();
            Zones = [.. Zones, added];
        }
        CloseDraft();
        // Marks the settings dirty even when the applied draft equalled the original.
        Touch();
        return true;
    }

    public void CancelZoneEdit() => CloseDraft();

    private void CloseDraft()
    {
        // The handler is detached before the draft is dropped, so a discarded draft no longer
        // reaches this view model.
        if (EditingZone is { } draft) draft.PropertyChanged -= OnDraftChanged;
        _editingOriginal = null;
        EditingZone = null;
        SelectedZone = null;
        OnPropertyChanged(nameof(IsNewZone));
        OnPropertyChanged(nameof(CanApplyZone));
    }

    /// <summary>
    /// Draft edits do not call Touch. Only the apply state and the editor map are refreshed until
    /// ApplyZoneEdit.
    /// </summary>
    private void OnDraftChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        OnPropertyChanged(nameof(CanApplyZone));
        OnPropertyChanged(nameof(EditorShapes));
    }

    /// <summary>Die Zonen, die die Karte beim Bearbeiten zeigt; der Entwurf ist markiert.</summary>
    public IReadOnlyList<ZoneShape> EditorShapes
    {
        get
        {
            // Lists drawn zones except the one being edited; the draft takes its place, marked
            // Selected, at EditingIndex. Postal-code zones and a postal-code draft are skipped.
            // For Zones [A radius, B postal, C polygon] with C open, the shapes are A at 0 and the
            // draft at 2.
            var shapes = Zones
                .Select((z, i) => (z, i))
                .Where(x => !x.z.IsPostalCodes && x.z != _editingOriginal)
                .Select(x => new ZoneShape(x.i, x.z.Name, x.z.Kind,
                    x.z.IsRadius ? x.z.RadiusMeters : null, x.z.Polygon, false))
                .ToList();

            if (EditingZone is { IsPostalCodes: false } d)
                shapes.Add(new ZoneShape(EditingIndex, d.Name, d.Kind,
                    d.IsRadius ? d.RadiusMeters : null, d.Polygon, true));
            return shapes;
        }
    }

    public void RemoveZone(ZoneRow zone)
    {
        // Filters into a new list and drops the map selection if it pointed at the removed zone.
        Zones = Zones.Where(z => z != zone).ToList();
        if (SelectedZone == zone) SelectedZone = null;
        Touch();
    }

    // §12 Absatz 2-5: Karte
    [ObservableProperty] private GeoPoint? _venueLocation;
    [ObservableProperty] private string _venueAddress = string.Empty;
    [ObservableProperty] private bool _isFindingVenue;
    [ObservableProperty] private GeocodeStatus? _venueFindStatus;
    [ObservableProperty] private ZoneRow? _selectedZone;

    /// <summary>Ohne Standort lässt sich keine Radiuszone rechnen.</summary>
    public bool VenueLocationMissing => VenueLocation is null
                                        && Zones.Any(z => z.IsRadius);
    /// <summary>
    /// True when at least one zone is a radius or polygon zone.
    /// </summary>
    public bool HasDrawnZones => Zones.Any(z => !z.IsPostalCodes);

    /// <summary>Alle gezeichneten Zonen, die ausgewählte ist markiert.</summary>
    public IReadOnlyList<ZoneShape> MapShapes =>
        Zones
            .Select((z, i) => (z, i))
            .Where(x => !x.z.IsPostalCodes)
            .Select(x => new ZoneShape(x.i, x.z.Name, x.z.Kind,
                x.z.IsRadius ? x.z.RadiusMeters : null, x.z.Polygon, x.z == SelectedZone))
            .ToList();

    /// <summary>Sucht den Standort zur eingetragenen Adresse.</summary>
    public async Task FindVenueAsync()
    {
        // A blank address does nothing. A failed call or missing data sets the status to
        // Unavailable. The location moves only when a point came back, and the finally block
        // clears the busy flag even if the call throws.
        if (string.IsNullOrWhiteSpace(VenueAddress)) return;
        IsFindingVenue = true;
        VenueFindStatus = null;
        try
        {
            var result = await _orders.GeocodeAsync(
                new GeocodeAddressRequest(null, null, null, null, VenueAddress.Trim()));
            var found = result.IsSuccess ? result.Data : null;
            VenueFindStatus = found?.Status ?? GeocodeStatus.Unavailable;
            if (found?.Point is { } point)
                VenueLocation = point;
        }
        finally
        {
            IsFindingVenue = false;
        }
    }

    public void MoveVenue(GeoPoint point)
    {
        // Invalid points are ignored. Clearing the status hides any earlier geocoding result.
        if (!DeliveryZoneGeometry.IsValid(point)) return;
        VenueLocation = point;
        VenueFindStatus = null;
    }

    public void SetZoneKind(ZoneRow zone, DeliveryZoneKind kind)
    {
        // A postal-code zone has no shape, so it is deselected if it was selected, while any drawn
        // kind selects the zone so that map clicks go to it. Changes to the open draft skip Touch
        // and wait for ApplyZoneEdit.
        zone.Kind = kind;
        SelectedZone = kind == DeliveryZoneKind.PostalCodes
            ? (SelectedZone == zone ? null : SelectedZone)
            : zone;
        if (zone != EditingZone) Touch();
    }

    public void AddCorner(GeoPoint point)
    {
        // Only the selected polygon zone takes corners, up to 200. A new list is assigned so
        // OnPolygonChanged runs.
        if (SelectedZone is not { IsPolygon: true } zone
            || zone.Polygon.Count >= 200
            || !DeliveryZoneGeometry.IsValid(point)) return;
        zone.Polygon = [.. zone.Polygon, point];
        if (zone != EditingZone) Touch();
    }

    public void MapClicked(GeoPoint point)
    {
        // With a polygon zone selected, a click adds a corner. Otherwise it places the venue only
        // when none is set yet, so moving an existing venue goes through MoveVenue.
        if (SelectedZone is { IsPolygon: true })
        {
            AddCorner(point);
            return;
        }
        if (VenueLocation is null) MoveVenue(point);
    }

    public void ClearCorners(ZoneRow zone)
    {
        // Selecting the zone lets the following map clicks add corners to it when it is a polygon
        // zone.
        zone.ClearPolygon();
        SelectedZone = zone;
        if (zone != EditingZone) Touch();
    }

    public void ReplaceCorners(IReadOnlyList<GeoPoint> points)
    {
        if (SelectedZone is not { IsPolygon: true } zone) return;
        // Invalid points are dropped before the cap of 200 is taken, so 205 points with 10 invalid
        // ones keep all 195 valid points.
        zone.SetPolygon(points.Where(DeliveryZoneGeometry.IsValid).Take(200).ToList());
        if (zone != EditingZone) Touch();
    }

    [ObservableProperty] private bool _isTestingAddress;
    [ObservableProperty] private DeliveryCheckDto? _addressTestResult;
    [ObservableProperty] private bool _addressTestFailed;

    [ObservableProperty] private string _testStreet = string.Empty;

    [ObservableProperty] private string _testHouseNumber = string.Empty;

    [ObservableProperty] private string _testCity = string.Empty;

    /// <summary>
    /// Needs the optional public service, an organization slug, a street and a house number. The
    /// city is optional.
    /// </summary>
    public bool CanTestAddress =>
        _publicOrders is not null
        && !IsTestingAddress
        && !string.IsNullOrWhiteSpace(Slug)
        && !string.IsNullOrWhiteSpace(TestStreet)
        && !string.IsNullOrWhiteSpace(TestHouseNumber);

    /// <summary>
    /// §13: prüft eine Testadresse so, wie der Gast sie bei der Bestellung geprüft bekäme.
    /// </summary>
    public async Task TestAddressAsync()
    {
        if (!CanTestAddress)
            return;

        IsTestingAddress = true;
        AddressTestResult = null;
        AddressTestFailed = false;
        try
        {
            // No postal code is sent, and a blank city is sent as null. A failed call and a
            // success without data both set AddressTestFailed.
            var result = await _publicOrders!.CheckDeliveryAsync(Slug, new DeliveryCheckRequest(
                TestStreet.Trim(),
                TestHouseNumber.Trim(),
                null,
                string.IsNullOrWhiteSpace(TestCity) ? null : TestCity.Trim()));
            AddressTestResult = result.IsSuccess ? result.Data : null;
            AddressTestFailed = AddressTestResult is null;
        }
        finally
        {
            IsTestingAddress = false;
        }
    }

    public void AddEmbedDomain()
    {
        // The host is normalized first. Empty hosts, hosts without a dot and duplicates are
        // rejected, and the input is cleared only when a host was added.
        var domain = OnlineOrderingRules.NormalizeHost(NewEmbedDomain);
        if (domain.Length == 0 || !domain.Contains('.') || EmbedDomains.Contains(domain)) return;
        EmbedDomains = [.. EmbedDomains, domain];
        NewEmbedDomain = string.Empty;
        Touch();
    }

    public void RemoveEmbedDomain(string domain)
    {
        EmbedDomains = EmbedDomains.Where(d => d != domain).ToList();
        Touch();
    }

    public async Task<bool> SaveAsync()
    {
        // Writes all three keys in one request, with booleans as the text "true" or "false" that
        // LoadAsync reads back. Only after success are the module service flags updated, so the
        // running app picks up the new sound and adult settings.
        if (!CanSave) return false;
        IsSaving = true;
        SaveError = null;
        var result = await _settings.UpsertOrganizationSettingsAsync(
        [
            new UpsertSettingRequest("online.ordering", OnlineOrderingSettingsJson.Serialize(ToDto())),
            new UpsertSettingRequest("online.sound", NewOrderSound ? "true" : "false"),
            new UpsertSettingRequest("online.show.adult", ShowAdultItems ? "true" : "false")
        ]);
        // Cleared before the result is examined, so a failed save can be pressed again.
        IsSaving = false;
        if (!result.IsSuccess)
        {
            SaveError = result.ErrorMessage;
            return false;
        }
        _modules.SetModule("online.sound", NewOrderSound);
        _modules.SetShowAdultItems(PublicMenuChannel.Online, ShowAdultItems);
        IsDirty = false;
        SavedOnce = true;
        return true;
    }

    public bool CanSave =>
        IsDirty
        && !IsSaving
        && !HasErrors;

    /// <summary>
    /// §14 Absatz 1: *Speichern* ist IMMER antippbar, solange ein Entwurf offen ist.
    /// Der Riegel <see cref="CanSave"/> sperrte die Taste, bevor der Fehler
    /// angezeigt wurde (§14 Absatz 3): der Mitarbeiter sah nur eine tote Taste.
    /// </summary>
    public bool CanPressSave => IsDirty && !IsSaving;

    /// <summary>§14 Absatz 1: rot und Felder markiert, gespeichert wird erst nach Behebung.</summary>
    public bool HasErrors => OrderingInvalid || TermsInvalid || ZonesInvalid || SmsInvalid;

    /// <summary>
    /// Changes to the sender name re-announce this through its handler and through Touch.
    /// </summary>
    public bool SmsInvalid => !OnlineGuestSmsRules.IsValidSenderName(SmsSenderName);

    /// <summary>
    /// Usage with a limit of 0 or less counts as not in the plan. With no usage loaded, this and
    /// ShowSmsUsage are both false.
    /// </summary>
    public bool SmsNotInPlan => SmsUsage is { Limit: <= 0 };

    public bool ShowSmsUsage => SmsUsage is { Limit: > 0 };

    /// <summary>
    /// Rounded and clamped to 0..100: 45 of 60 segments gives 75, and 130 of 100 gives 100.
    /// </summary>
    public int SmsUsedPercent => SmsUsage is { Limit: > 0 } s
        ? (int)Math.Clamp(Math.Round(100m * s.Segments / s.Limit), 0, 100) : 0;
    /// <summary>Das Monatslimit ist erreicht.</summary>
    public bool SmsUsedUp => SmsUsage is { Limit: > 0 } s && s.Segments >= s.Limit;

    /// <summary>
    /// Invalid when radius zones exist without a venue location, or when any row fails its own
    /// IsValid.
    /// </summary>
    public bool ZonesInvalid =>
        VenueLocationMissing || Zones.Any(z => !z.IsValid);

    public bool OrderingInvalid => OrdersFromInvalid;
    public bool TermsInvalid => TermsUrlInvalid || PrivacyUrlInvalid;

    /// <summary>§17 Absatz 1/2: leer oder - heißt unbegrenzt, sonst 0 bis 1440.</summary>
    public const string NoLimitText = "-";

    /// <summary>
    /// Returns true with null for empty text or "-". It returns true with a number for 0..1440
    /// digits, and false otherwise. NumberStyles.None rejects signs, so "-5" and "1500" both fail,
    /// while " 90 " passes after trimming.
    /// </summary>
    public static bool TryParseOrdersFrom(string? text, out int? minutes)
    {
        minutes = null;
        var value = text?.Trim() ?? string.Empty;
        if (value.Length == 0 || value == NoLimitText) return true;
        if (int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out var number)
            && number <= 1440)
        {
            minutes = number;
            return true;
        }
        return false;
    }

    public bool OrdersFromInvalid => !TryParseOrdersFrom(OrdersFromText, out _);

    /// <summary>
    /// True only for text that parses to no limit.
    /// </summary>
    public bool OrdersFromIsNoLimit =>
        TryParseOrdersFrom(OrdersFromText, out var minutes) && minutes is null;

    public bool TermsUrlInvalid => !OnlineOrderingRules.IsSafeLink(TermsUrl);
    public bool PrivacyUrlInvalid => !OnlineOrderingRules.IsSafeLink(PrivacyUrl);

    /// <summary>
    /// OnMaxItemsPerSlotChanged caps any larger value at this limit.
    /// </summary>
    public const int MaxItemsPerSlotLimit = 500;

    /// <summary>§19 Absatz 7.</summary>
    public const int MaxTermsTextLength = 20_000;

    partial void OnIsSavingChanged(bool value)
    {
        OnPropertyChanged(nameof(CanSave));
        OnPropertyChanged(nameof(CanPressSave));
    }

    partial void OnIsDirtyChanged(bool value)
    {
        OnPropertyChanged(nameof(CanSave));
        OnPropertyChanged(nameof(CanPressSave));
    }

    /// <summary>
    /// These toggles only mark the settings dirty.
    /// </summary>
    partial void OnEnabledChanged(bool value) => Touch();
    partial void OnNewOrderSoundChanged(bool value) => Touch();
    partial void OnShowAdultItemsChanged(bool value) => Touch();
    partial void OnPickupEnabledChanged(bool value) => Touch();
    partial void OnDeliveryEnabledChanged(bool value) => Touch();

    partial void OnPickupMinimumOrderChanged(decimal value)
    {
        // A negative value is reset to 0, which re-enters this handler, and that pass calls Touch.
        // So Touch runs once, for the accepted value.
        if (value < 0)
        {
            PickupMinimumOrder = 0;
            return;
        }
        Touch();
    }

    partial void OnDefaultPrepMinutesChanged(int value)
    {
        // Same re-entry pattern: 0 becomes 1 and 900 becomes 600, and the second pass calls Touch.
        var clamped = Math.Clamp(value, MinPrepMinutes, MaxPrepMinutes);
        if (clamped != value)
        {
            DefaultPrepMinutes = clamped;
            return;
        }
        Touch();
    }

    partial void OnAcceptDeadlineMinutesChanged(int value)
    {
        // 1 becomes 2 and 200 becomes 120, and Touch runs on the re-entered pass.
        var clamped = Math.Clamp(value, MinAcceptDeadlineMinutes, MaxAcceptDeadlineMinutes);
        if (clamped != value)
        {
            AcceptDeadlineMinutes = clamped;
            return;
        }
        Touch();
    }

    partial void OnMaxItemsPerSlotChanged(int? value)
    {
        // Zero or less becomes null, meaning no limit, and 800 becomes 500. A null value goes
        // straight to Touch.
        if (value is <= 0)
        {
            MaxItemsPerSlot = null;
            return;
        }
        if (value > MaxItemsPerSlotLimit)
        {
            MaxItemsPerSlot = MaxItemsPerSlotLimit;
            return;
        }
        Touch();
    }

    partial void OnOrdersFromTextChanged(string value)
    {
        // The validity flags are announced here, while Touch announces HasErrors and CanSave,
        // which read them.
        OnPropertyChanged(nameof(OrdersFromInvalid));
        OnPropertyChanged(nameof(OrdersFromIsNoLimit));
        OnPropertyChanged(nameof(OrderingInvalid));
        Touch();
    }

    partial void OnLastOrderMinutesChanged(int value)
    {
        // 300 becomes 240, and negative values become 0.
        var clamped = Math.Clamp(value, 0, MaxLastOrderMinutes);
        if (clamped != value)
        {
            LastOrderMinutes = clamped;
            return;
        }
        Touch();
    }

    partial void OnDeliveryFeeModifierIdChanged(Guid? value)
    {
        // DeliveryFeeModifier is looked up by this id, so it must be re-announced together with
        // the dirty state.
        OnPropertyChanged(nameof(DeliveryFeeModifier));
        Touch();
    }

    /// <summary>
    /// Re-announces the URL check before Touch marks the change.
    /// </summary>
    partial void OnTermsUrlChanged(string? value)
    {
        OnPropertyChanged(nameof(TermsUrlInvalid));
        OnPropertyChanged(nameof(TermsInvalid));
        OnPropertyChanged(nameof(CanSave));
        Touch();
    }

    partial void OnPrivacyUrlChanged(string? value)
    {
        OnPropertyChanged(nameof(PrivacyUrlInvalid));
        OnPropertyChanged(nameof(TermsInvalid));
        OnPropertyChanged(nameof(CanSave));
        Touch();
    }

    partial void OnRequireTermsAcceptanceChanged(bool value) => Touch();
    partial void OnPayDeliveryWhenReadyChanged(bool value) => Touch();
    partial void OnTermsTextChanged(string? value) => Touch();

    partial void OnFeeModifierChoicesChanged(List<ModifierDto> value) =>
        OnPropertyChanged(nameof(DeliveryFeeModifier));

    partial void OnSmsEnabledChanged(bool value) => Touch();
    partial void OnSmsAcceptedChanged(bool value) => Touch();
    partial void OnSmsReadyChanged(bool value) => Touch();
    partial void OnSmsOutForDeliveryChanged(bool value) => Touch();
    partial void OnSmsRejectedChanged(bool value) => Touch();
    partial void OnSmsNotCollectedChanged(bool value) => Touch();

    partial void OnSmsSenderNameChanged(string? value)
    {
        OnPropertyChanged(nameof(SmsInvalid));
        Touch();
    }

    /// <summary>
    /// Usage is loaded data, not a setting, so this re-announces the usage flags without calling
    /// Touch.
    /// </summary>
    partial void OnSmsUsageChanged(SmsUsageDto? value)
    {
        OnPropertyChanged(nameof(SmsNotInPlan));
        OnPropertyChanged(nameof(ShowSmsUsage));
        OnPropertyChanged(nameof(SmsUsedPercent));
        OnPropertyChanged(nameof(SmsUsedUp));
    }

    partial void OnPaymentsDraftChanged(List<OnlinePaymentChoice> value) =>
        OnPropertyChanged(nameof(CanApplyPayments));

    /// <summary>
    /// CanApplyZone and the editor map depend on the venue for radius drafts. Touch marks the move
    /// as unsaved, except during LoadAsync.
    /// </summary>
    partial void OnVenueLocationChanged(GeoPoint? value)
    {
        OnPropertyChanged(nameof(CanApplyZone));
        OnPropertyChanged(nameof(EditorShapes));
        Touch();
    }

    /// <summary>
    /// Both map views mark the selected zone, so both shape lists must be rebuilt.
    /// </summary>
    partial void OnSelectedZoneChanged(ZoneRow? value)
    {
        OnPropertyChanged(nameof(MapShapes));
        OnPropertyChanged(nameof(EditorShapes));
    }

    /// <summary>
    /// The test address fields are not saved, so they refresh CanTestAddress without calling Touch.
    /// </summary>
    partial void OnTestStreetChanged(string value) => OnPropertyChanged(nameof(CanTestAddress));
    partial void OnTestHouseNumberChanged(string value) => OnPropertyChanged(nameof(CanTestAddress));
    partial void OnIsTestingAddressChanged(bool value) => OnPropertyChanged(nameof(CanTestAddress));
}
