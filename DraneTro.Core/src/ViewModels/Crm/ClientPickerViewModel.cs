using CommunityToolkit.Mvvm.ComponentModel;

using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.CRM;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Contracts.Order;
using DraneTro.Core.Formatting;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Crm;

public partial class ClientPickerViewModel(
    CrmClientService clients,
    DiscountCardService cards,
    ModuleService modules,
    IProfileService profile,
    DraneTro.Api.Services.OnlineOrderService? online = null,
    DraneTro.Api.Services.ModifierService? modifiers = null,
    DraneTro.Core.Services.OnlineOrdering.VenueCity? venueCity = null)
    : ObservableObject
{
    private readonly CrmClientService _clients = clients;
    private readonly DiscountCardService _cards = cards;
    private readonly ModuleService _modules = modules;
    private readonly IProfileService _profile = profile;
    private readonly DraneTro.Api.Services.OnlineOrderService? _online = online;
    private readonly DraneTro.Api.Services.ModifierService? _modifiers = modifiers;
    private readonly DraneTro.Core.Services.OnlineOrdering.VenueCity? _venueCity = venueCity;

    // ------------ picker state ------------

    [ObservableProperty]
    private string _searchQuery = string.Empty;

    [ObservableProperty]
    private List<ClientListItemDto> _results = [];

    [ObservableProperty]
    private bool _isSearching;

    // distinguishes a search with no hits from never having searched
    [ObservableProperty]
    private bool _searched;

    [ObservableProperty]
    private string? _error;

    // the current saved-client selection — what the till copies onto the order
    [ObservableProperty]
    private OrderClientSelection? _current;

    // the client detail behind `Current`, kept across a reopen for the same client
    [ObservableProperty]
    private ClientDto? _currentClient;

    private int _searchGeneration;

    // True while the new-client form is up and the grid swaps for it.
    [ObservableProperty]
    private bool _isCreateMode;

    // ------------ create form ------------

    [ObservableProperty]
    private string _formFirstName = string.Empty;

    [ObservableProperty]
    private string _formLastName = string.Empty;

    [ObservableProperty]
    private string _formPhone = string.Empty;

    [ObservableProperty]
    private string _formEmail = string.Empty;

    [ObservableProperty]
    private bool _isSubmitting;

    [ObservableProperty]
    private string? _submitError;

    // Set when the client saved but the card behind `FormIssueCard` did not — say so
    // on the way back instead of swapping in silence.
    [ObservableProperty]
    private string? _saveWarning;

    partial void OnFormFirstNameChanged(string value) => NotifyValidity();
    partial void OnFormPhoneChanged(string value) => NotifyValidity();
    partial void OnFormEmailChanged(string value) => NotifyValidity();
    partial void OnIsSubmittingChanged(bool value) => NotifyValidity();

    // True while the add-address form is up.
    [ObservableProperty]
    private bool _isAddressMode;

    [ObservableProperty]
    private string _formLabel = string.Empty;

    [ObservableProperty]
    private string _formStreet = string.Empty;

    [ObservableProperty]
    private string _formHouseNumber = string.Empty;

    [ObservableProperty]
    private string _formFlat = string.Empty;

    // door code, intercom, floor — `ClientAddressDto.EntryInfo`
    [ObservableProperty]
    private string _formEntryInfo = string.Empty;

    [ObservableProperty]
    private string _formCity = string.Empty;

    [ObservableProperty]
    private string _formPostalCode = string.Empty;

    [ObservableProperty]
    private string _formAddressNotes = string.Empty;

    partial void OnFormStreetChanged(string value) => OnPropertyChanged(nameof(CanSubmitAddress));
    partial void OnFormHouseNumberChanged(string value) => OnPropertyChanged(nameof(CanSubmitAddress));
    partial void OnFormCityChanged(string value) => OnPropertyChanged(nameof(CanSubmitAddress));
    partial void OnIsSavingAddressChanged(bool value) => OnPropertyChanged(nameof(CanSubmitAddress));

    // True when the order is a delivery; the delivery form and the zone check
    // only apply then.
    [ObservableProperty]
    private bool _isDelivery;

    partial void OnIsDeliveryChanged(bool value)
    {
        OnPropertyChanged(nameof(ChecksZones));
        OnPropertyChanged(nameof(TypesAddressFirst));
    }

    // The delivery address as typed at the till. Street, number, city and postal
    // code make up the zone key; flat and instructions are not part of it.
    [ObservableProperty]
    private string _deliveryStreet = string.Empty;

    [ObservableProperty]
    private string _deliveryHouseNumber = string.Empty;

    [ObservableProperty]
    private string _deliveryFlat = string.Empty;

    [ObservableProperty]
    private string _deliveryInstructions = string.Empty;

    [ObservableProperty]
    private string _deliveryCity = string.Empty;

    [ObservableProperty]
    private string _deliveryPostalCode = string.Empty;

    // the `DeliveryCheckDto` behind the chip; null in walk-in mode, when the order
    // is not a delivery, and while the zone request is in flight
    [ObservableProperty]
    private DeliveryCheckDto? _zoneCheck;

    [ObservableProperty]
    private bool _isCheckingZone;

    // the last zone check came back without a result
    [ObservableProperty]
    private bool _zoneCheckFailed;

    [ObservableProperty]
    private bool _isCommitting;

    [ObservableProperty]
    private string? _deliveryError;

    // the key the current zone check belongs to, and the task doing it, so a
    // repeated refresh for the same address reuses a request already in flight
    private string? _zoneKey;
    private Task? _zoneTask;
    private int _zoneGeneration;

    // The delivery fee modifier configured in the modules, priced into `ZoneFee`.
    // Null when none is configured or the fetch failed.
    private Contracts.Catalog.ModifierDto? _feeLine;

    private async Task EnsureFeeLineAsync()
    {
        var feeId = _modules.DeliveryFeeModifierId;

        if (feeId is null)
        {
            _feeLine = null;
            return;
        }

        // Refetched only when the configured id differs from the cached one; without a modifier
        // service the cached line, possibly null, stays.
        if (_feeLine?.Id == feeId || _modifiers is null)
        {
            return;
        }

        var result = await _modifiers.GetByIdAsync(feeId.Value);

        // A failed fetch leaves no fee line, so `ZoneFee` is built without one rather than from a
        // stale modifier.
        _feeLine = result.IsSuccess ? result.Data : null;
        OnPropertyChanged(nameof(ZoneFee));
    }

    // ------------ address form ------------

    [ObservableProperty]
    private bool _isSavingAddress;

    [ObservableProperty]
    private string? _addressError;

    /// <summary>
    /// Creating clients needs both the CRM module and the create permission;
    /// `CanEditDeliveryAddress` follows the same rule.
    /// </summary>
    public bool CanCreate => _modules.IsCrmEnabled && _profile.HasPermission(Permission.ManageClients);
    public bool CanApplyCard => _modules.IsDiscountsEnabled && _profile.HasPermission(Permission.ManageDiscountCards);
    public bool CanIssueCards =>
        _modules.IsCrmEnabled && _modules.IsDiscountsEnabled && _profile.HasPermission(Permission.ManageDiscountCards);

    /// <summary>The picker is being reopened for a specific order. Drops the previous
    /// query and any result, steps out of the create and address forms, and loads
    /// the delivery form from <paramref name="current"/>. <paramref name="isDelivery"/>,
    /// when given, sets whether the order is a delivery.</summary>
    public void Reset(OrderClientSelection? current, bool? isDelivery = null)
    {
        if (isDelivery is { } d)
        {
            IsDelivery = d;
        }

        // Not awaited: the city arrives later and only fills fields that are still empty.
        _ = FillVenueCityAsync();

        // Invalidates a search still in flight, so its results cannot land after the picker was
        // cleared.
        _searchGeneration++;
        Current = current;

        // Keep the client detail only when the selection is still the same client.
        if (current is null || CurrentClient?.Id != current.ClientId)
        {
            CurrentClient = null;
        }

        SearchQuery = string.Empty;
        Results = [];
        Searched = false;
        IsSearching = false;
        Error = null;
        CancelCreate();
        CancelAddress();
        IsEditingDeliveryAddress = false;
        PendingNewAddress = null;
        DeliveryError = null;
        LoadDeliveryForm(current);
    }

    // The delivery form mirrors the SELECTED address and nothing else, so a chip
    // the clerk switched away from can neither linger on the wrong row nor ride
    // along into a different address's check.
    private void LoadDeliveryForm(OrderClientSelection? selection)
    {
        // Outside delivery the form is blanked even when the selection has an address, and no
        // stored check is adopted.
        var address = IsDelivery ? selection?.Address : null;

        // Any check still in flight for the previous selection is orphaned by the generation bump
        // and cannot write over the form loaded below.
        _zoneGeneration++;
        _zoneKey = null;
        _zoneTask = null;
        IsCheckingZone = false;
        ZoneCheckFailed = false;
        ZoneCheck = null;

        DeliveryStreet = address?.Street ?? string.Empty;
        DeliveryHouseNumber = address?.HouseNumber ?? string.Empty;
        DeliveryFlat = address?.Flat ?? string.Empty;
        DeliveryInstructions = InstructionsOf(address?.EntryInfo, address?.Notes);
        DeliveryCity = CityOr(address?.City, IsDelivery ? DefaultCity : string.Empty);
        DeliveryPostalCode = address?.PostalCode ?? string.Empty;

        var check = selection?.ZoneCheck;

        // A check saved on the selection is adopted as done for the address just loaded, so the
        // following `RefreshZoneAsync` reuses it without a request.
        if (check is not null && address is not null)
        {
            ZoneCheck = check;
            _zoneKey = ZoneKey;
            _zoneTask = Task.CompletedTask;
        }
    }

    public async Task SearchAsync()
    {
        // Each search takes a new generation; only the most recent one may write `Results`,
        // `Error` or the flags.
        var generation = ++_searchGeneration;
        var q = SearchQuery.Trim();

        // An empty or whitespace query returns to the never-searched state without a request.
        if (q.Length == 0)
        {
            IsSearching = false;
            Searched = false;
            Results = [];
            Error = null;

            return;
        }

        IsSearching = true;
        Error = null;

        var result = await _clients.GetAllAsync(q, null, false);

        // the user typed on; these hits are stale and must not overwrite the new search
        if (generation != _searchGeneration)
        {
            return;
        }

        IsSearching = false;
        Searched = true;

        if (!result.IsSuccess)
        {
            Error = result.ErrorMessage;

            return;
        }

        Results = result.Data ?? [];
    }

    // ------------ selection ------------

    /// <summary>Attaches the clicked row's client and their active discount card.
    /// When the detail fetch misses, the row's own name, phone and tax id stand in.
    /// A delivery address typed before the pick is carried over onto the client.</summary>
    public async Task<OrderClientSelection?> SelectAsync(ClientListItemDto row)
    {
        var detail = await _clients.GetByIdAsync(row.Id);
        var client = detail.IsSuccess ? detail.Data : null;

        CurrentClient = client;

        var card = await FindCardAsync(row.Id);

        // Without detail the selection has no addresses and no chosen address, so a typed address
        // stays pending as a new one.
        var picked = client is not null
            ? Selection(client, card)
            : new OrderClientSelection(
                row.Id,
                DisplayNameOf(row.FirstName, row.LastName),
                row.PrimaryPhone,
                card,
                [],
                null,
                row.TaxId,
                null,
                null);

        // Read before `Current` changes, because `AdoptAddress` loads the form from the new
        // selection and would overwrite what was typed.
        var typed = TypedAddress();

        Current = picked;
        AdoptAddress(picked, typed);
        await RefreshZoneAsync();

        return Current;
    }

    private static OrderClientSelection Selection(
        ClientDto client,
        DiscountCardDto? card,
        Guid? addressId = null)
    {
        var addresses = client.Addresses;

        Guid? chosenId;

        // The requested id is kept only if the client still has it; otherwise the primary address,
        // then the first, then none.
        if (addressId is not null && addresses.Any(a => a.Id == addressId))
        {
            chosenId = addressId;
        }
        else
        {
            var primary = addresses.FirstOrDefault(a => a.IsPrimary)
                          ?? addresses.FirstOrDefault();

            chosenId = primary?.Id;
        }

        return new OrderClientSelection(
            client.Id,
            DisplayNameOf(client.FirstName, client.LastName),
            client.Phones.FirstOrDefault(p => p.IsPrimary)?.Number ?? client.Phones.FirstOrDefault()?.Number,
            card,
            addresses,
            chosenId,
            client.TaxId,
            null,
            null);
    }

    /// <summary>Switches the selection to another of the client's addresses. The old
    /// address's zone check is dropped with it and the new one is checked again.
    /// Null if the id is not one of the client's addresses.</summary>
    public OrderClientSelection? SelectAddress(Guid addressId)
    {
        var current = Current;

        if (current is null || current.Addresses.All(a => a.Id != addressId))
        {
            return null;
        }

        // The fee and check belong to the old address and are cleared with it so they cannot be
        // booked against the new one.
        Current = current with { AddressId = addressId, ZoneCheck = null, Fee = null };
        LoadDeliveryForm(Current);
        // Not awaited; the selection goes back at once and the check lands on `Current` when it
        // finishes.
        _ = RefreshZoneAsync();

        return Current;
    }

    /// <summary>Reconstructs a selection for an order that was already placed (the
    /// adjuster picker), id-keyed. Null if the fetch misses, so the caller keeps
    /// what is bound.</summary>
    public async Task<OrderClientSelection?> LoadAsync(Guid clientId, Guid? addressId = null)
    {
        var detail = await _clients.GetByIdAsync(clientId);
        var client = detail is { IsSuccess: true, Data: { } c } ? c : null;

        if (client is null)
        {
            return null;
        }

        CurrentClient = client;

        return Selection(client, null, addressId);
    }

    private async Task<DiscountCardDto?> FindCardAsync(Guid clientId)
    {
        if (!CanApplyCard)
        {
            return null;
        }

        var result = await _cards.GetByClientAsync(clientId);

        return result.IsSuccess && result.Data is { IsActive: true } card ? card : null;
    }

    // ------------ create ------------

    /// <summary>Opens the create form prefilled from the search query: three or more
    /// digits make it the phone number, anything else the first name.</summary>
    public void BeginCreate()
    {
        var q = SearchQuery.Trim();
        // "555 12" has five digits and becomes the phone; "Al2" has one and becomes the first
        // name; an empty query fills neither field.
        var phoneQuery = q.Length > 0 && q.Count(char.IsAsciiDigit) >= 3;

        FormFirstName = phoneQuery
            ? string.Empty
            : q;
        FormPhone = phoneQuery
            ? PhoneInput.Sanitize(q)
            : string.Empty;
        FormLastName = string.Empty;
        FormEmail = string.Empty;
        // The card box starts ticked only when auto-create is on and the operator may issue cards.
        FormIssueCard = CanIssueCards && _modules.IsCrmAutoCreateCardEnabled;
        FormCardDiscountPercent = _modules.CrmInitialDiscountPercent;

        SubmitError = null;
        SaveWarning = null;
        IsSubmitting = false;
        IsCreateMode = true;

        NotifyValidity();
    }

    public void CancelCreate()
    {
        IsCreateMode = false;
        SubmitError = null;
        SaveWarning = null;
        IsSubmitting = false;
    }

    public bool HasName => !string.IsNullOrWhiteSpace(FormFirstName);

    /// <summary>Email is the one identity field with a shape to it, so it is the
    /// one checked here, with the shared <see cref="EmailRules"/> rule.</summary>
    public string? EmailError => EmailRules.IsValid(FormEmail) ? null : "invalid";

    /// <summary>
    /// Either a valid email or a phone with at least one digit counts as contact; an email written
    /// wrongly still blocks `CanSubmit` through `EmailError`.
    /// </summary>
    public bool HasContact =>
        !string.IsNullOrWhiteSpace(FormEmail) && EmailError is null
        || !string.IsNullOrWhiteSpace(FormPhone) && FormPhone.Any(char.IsAsciiDigit);

    public bool CanSubmit => HasName && HasContact && EmailError is null && !IsSubmitting;

    private void NotifyValidity()
    {
        OnPropertyChanged(nameof(HasName));
        OnPropertyChanged(nameof(HasContact));
        OnPropertyChanged(nameof(EmailError));
        OnPropertyChanged(nameof(CanSubmit));
    }

    /// <summary>Creates the client from the form. On success the new client becomes
    /// the selection, leaves create mode, and — when the cashier asked for it and
    /// the operator may issue cards — gets a card behind it.
    ///
    /// The card is best effort: a failure leaves the client saved, notes why, and
    /// hands the selection back so the till is never held hostage by a CRM error.</summary>
    public async Task<OrderClientSelection?> CreateAsync()
    {
        if (!CanSubmit)
        {
            return null;
        }

        IsSubmitting = true;
        SubmitError = null;
        SaveWarning = null;

        var phones = string.IsNullOrWhiteSpace(FormPhone)
            ? new List<ClientPhoneRequest>()
            : [new ClientPhoneRequest(FormPhone.Trim(), null, true)];

        // The typed delivery address is read before create mode changes anything, then saved as
        // the new client's primary address.
        var typed = TypedAddress();

        List<ClientAddressRequest>? addresses = typed is null
            ? null
            : [typed.Request with { IsPrimary = true }];

        var result = await _clients.CreateAsync(new CreateClientRequest(
            FormFirstName.Trim(),
            Blank(FormLastName),
            Blank(FormEmail),
            Notes: null,
            Phones: phones,
            Addresses: addresses));

        if (!result.IsSuccess || result.Data is not { } created)
        {
            IsSubmitting = false;
            SubmitError = result.ErrorMessage;

            return null;
        }

        DiscountCardDto? card = null;

        if (FormIssueCard && CanIssueCards)
        {
            card = await IssueCardForAsync(created);

            if (card is null)
            {
                // An empty string, not null, still signals that the card failed when the service
                // gave no message.
                SaveWarning = _lastCardError ?? string.Empty;
            }
        }

        IsSubmitting = false;
        IsCreateMode = false;

        CurrentClient = created;

        // A card just issued is attached to the order only when the operator may also apply cards.
        var selection = Selection(created, CanApplyCard ? card : null);

        Current = selection;
        AdoptAddress(selection, typed);

        await RefreshZoneAsync();

        return Current;
    }

    /// <summary>The cashier asked for a card and may issue one. Any failure — bad
    /// condition, validation — is the operator's to see, not the till to block on.</summary>
    private async Task<DiscountCardDto?> IssueCardForAsync(ClientDto client)
    {
        _lastCardError = null;

        // A percent of zero or below sends no condition, so the card is created without a blanket
        // discount.
        List<CreateDiscountCardConditionRequest> Blanket =
            FormCardDiscountPercent > 0
                ? [new CreateDiscountCardConditionRequest(null, null, FormCardDiscountPercent)]
                : [];

        var phone = client.Phones.FirstOrDefault(p => p.IsPrimary)?.Number
                    ?? client.Phones.FirstOrDefault()?.Number;

        var result = await _cards.CreateAsync(new CreateDiscountCardRequest(
            DisplayNameOf(client.FirstName, client.LastName),
            client.FirstName,
            client.LastName,
            client.Email,
            phone,
            Blanket,
            Description: null,
            ClientId: client.Id));

        if (result.IsSuccess)
        {
            return result.Data;
        }

        _lastCardError = result.ErrorMessage;

        return null;
    }

    private string? _lastCardError;

    [ObservableProperty]
    private bool _formIssueCard;

    [ObservableProperty]
    private decimal _formCardDiscountPercent;

    // ------------ address ------------

    // The venue's city, once known, prefills the city fields.
    private string DefaultCity => _venueCity?.Known ?? string.Empty;

    private static string CityOr(string? city, string fallback) =>
        string.IsNullOrWhiteSpace(city) ? fallback : city;

    // Remote value, so only ever a fill-in and never over what was already typed.
    private async Task FillVenueCityAsync()
    {
        if (_venueCity is null || _venueCity.Known is not null)
        {
            return;
        }

        var city = await _venueCity.GetAsync();

        if (city is null)
        {
            return;
        }

        // Only fills a field left empty, and only while its form is open, so a typed city is never
        // overwritten.
        if (IsAddressMode && FormCity.Length == 0)
        {
            FormCity = city;
        }

        if (IsDelivery && DeliveryCity.Length == 0)
        {
            DeliveryCity = city;
        }
    }

    public bool CanSubmitAddress =>
        !string.IsNullOrWhiteSpace(FormStreet) &&
        !string.IsNullOrWhiteSpace(FormHouseNumber) &&
        !IsSavingAddress;

    /// <summary>Opens an empty add-address form, the city prefilled with the venue's.</summary>
    public void BeginAddress()
    {
        FormLabel = FormStreet = FormHouseNumber = FormFlat = FormEntryInfo = string.Empty;
        FormPostalCode = FormAddressNotes = string.Empty;
        FormCity = DefaultCity;
        AddressError = null;
        IsSavingAddress = false;
        IsAddressMode = true;

        OnPropertyChanged(nameof(CanSubmitAddress));
    }

    public void CancelAddress()
    {
        IsAddressMode = false;
        AddressError = null;
        IsSavingAddress = false;
    }

    [ObservableProperty]
    private ClientAddressRequest? _pendingNewAddress;

    [ObservableProperty]
    private bool _isEditingDeliveryAddress;

    [ObservableProperty]
    private bool _isSavingDeliveryAddress;

    // the stored copy of an address is capped so a long typed line saves instead
    // of failing validation
    private const int MaxStoredAddressLength = 500;

    /// <summary>
    /// Zones are checked only for deliveries, with an online-order service present and zones set up
    /// in the modules.
    /// </summary>
    public bool ChecksZones => IsDelivery && _online is not null && _modules.HasDeliveryZones;

    public bool CanEditDeliveryAddress => CanCreate;

    public bool HasDeliveryAddress =>
        !string.IsNullOrWhiteSpace(DeliveryStreet) && !string.IsNullOrWhiteSpace(DeliveryHouseNumber);

    /// <summary>Whether the delivery form differs from the selected address on file,
    /// or there is no address on file for it yet.</summary>
    public bool DeliveryAddressChanged
    {
        get
        {
            var current = Current;

            // Without a selection, outside delivery, without rights to edit, or with no street and
            // number, nothing counts as changed and nothing is saved.
            if (current is null || !IsDelivery || !CanEditDeliveryAddress || !HasDeliveryAddress)
            {
                return false;
            }

            var address = current.Address;

            // Compared with the request built over that same address, so the label, region and
            // other untouched parts never count as a change.
            return address is null || !SameAddress(address, DeliveryRequest(address));
        }
    }

    /// <summary>The quoted delivery fee the till books as a non-stock line.</summary>
    public Ordering.TillDeliveryFee? ZoneFee =>
        Ordering.TillDeliveryFee.For(ZoneCheck, _feeLine);

    partial void OnDeliveryStreetChanged(string value) => OnDeliveryFieldChanged();
    partial void OnDeliveryHouseNumberChanged(string value) => OnDeliveryFieldChanged();

    partial void OnDeliveryFlatChanged(string value) => OnPropertyChanged(nameof(DeliveryAddressChanged));
    partial void OnDeliveryInstructionsChanged(string value) => OnPropertyChanged(nameof(DeliveryAddressChanged));

    partial void OnDeliveryCityChanged(string value) => OnDeliveryFieldChanged();
    partial void OnDeliveryPostalCodeChanged(string value) => OnDeliveryFieldChanged();

    partial void OnZoneCheckChanged(DeliveryCheckDto? value)
    {
        OnPropertyChanged(nameof(ZoneFee));
    }

    /// <summary>A part of the zone key changed: drop a check from the previous address
    /// at once, so <see cref="ZoneFee"/> cannot keep a charge against an address
    /// that is no longer on the form.</summary>
    private void OnDeliveryFieldChanged()
    {
        OnPropertyChanged(nameof(HasDeliveryAddress));
        OnPropertyChanged(nameof(DeliveryAddressChanged));

        // Only a check that belongs to another key is dropped; typing back to the same key after
        // it was cleared starts from null, and the next refresh issues a fresh request.
        if (_zoneKey is not null && _zoneKey != ZoneKey)
        {
            // Bumping the generation makes any request still in flight discard its answer when it
            // returns.
            _zoneGeneration++;
            _zoneKey = null;
            _zoneTask = null;
            ZoneCheck = null;
            ZoneCheckFailed = false;
            IsCheckingZone = false;
        }
    }

    /// <summary>
    /// Lower-cased, trimmed street, number, city and postal code joined with "|", e.g. " Main St",
    /// "5", "Oslo", "" gives "main st|5|oslo|". Flat and instructions are left out, so editing them
    /// never invalidates a zone check.
    /// </summary>
    private string ZoneKey => string.Join("|",
        new[] { DeliveryStreet, DeliveryHouseNumber, DeliveryCity, DeliveryPostalCode }
            .Select(p => p.Trim().ToLowerInvariant()));

    /// <summary>Checks the delivery zone for the address on the form. Clears the check
    /// when zones are not checked or there is no address; reuses a check already
    /// running or done for the same address.</summary>
    public Task RefreshZoneAsync()
    {
        if (!ChecksZones || !HasDeliveryAddress)
        {
            _zoneGeneration++;
            _zoneKey = null;
            _zoneTask = null;
            ZoneCheck = null;
            ZoneCheckFailed = false;
            IsCheckingZone = false;

            return Task.CompletedTask;
        }

        var key = ZoneKey;

        // Same address and a task present: hand back the running or finished task rather than
        // asking again. A completed check stored by `LoadDeliveryForm` or `AdoptAddress` is reused
        // the same way through `Task.CompletedTask`.
        if (key == _zoneKey && _zoneTask is not null)
        {
            return _zoneTask;
        }

        _zoneKey = key;

        // The generation is bumped before the request starts, so every earlier request for any
        // address loses its claim to write `ZoneCheck`.
        return _zoneTask = CheckZoneAsync(key, ++_zoneGeneration);
    }

    private async Task CheckZoneAsync(string key, int generation)
    {
        IsCheckingZone = true;
        ZoneCheckFailed = false;
        ZoneCheck = null;

        var request = new DeliveryCheckRequest(
            DeliveryStreet.Trim(),
            DeliveryHouseNumber.Trim(),
            Blank(DeliveryPostalCode),
            Blank(DeliveryCity));

        // `ChecksZones` is the only way here and it requires `_online` to be non-null, so the
        // null-forgiving operator holds.
        var result = await _online!.CheckTillDeliveryAsync(request);

        // Loaded after the zone answer and before the generation test, so `ZoneFee` can price the
        // check as soon as it lands.
        await EnsureFeeLineAsync();

        // the address changed meanwhile; this answer belongs to another one
        if (generation != _zoneGeneration)
        {
            return;
        }

        IsCheckingZone = false;

        if (result.IsSuccess && result.Data is { } check)
        {
            ZoneCheck = check;

            // only an address already on file, unchanged, carries the check on the selection
            var current = Current;

            // The check goes onto `Current` only when the form still equals the selected address
            // on file; a typed or edited address keeps it on the view model alone until
            // `CommitAsync` saves it.
            if (current?.Address is { } address
                && !DeliveryAddressChanged
                && SameAddress(address, DeliveryRequest(address)))
            {
                Current = current with { ZoneCheck = check, Fee = ZoneFee };
            }

            return;
        }

        ZoneCheckFailed = true;

        // A failed check forgets its key and task so the next refresh retries it; the key test
        // keeps a newer request's key and task from being cleared.
        if (_zoneKey == key)
        {
            _zoneKey = null;
            _zoneTask = null;
        }
    }

    public bool TypesAddressFirst => IsDelivery && CanEditDeliveryAddress;

    // The delivery address typed before a client was picked, with the check found for it.
    private TypedDeliveryAddress? TypedAddress()
    {
        if (!TypesAddressFirst || !HasDeliveryAddress)
        {
            return null;
        }

        // The check travels with the address only when it was made for exactly what is on the form
        // now.
        return new TypedDeliveryAddress(DeliveryRequest(null), ZoneKey, _zoneKey == ZoneKey ? ZoneCheck : null);
    }

    // Puts a typed address onto the picked client: one of their addresses at the same
    // place is chosen, otherwise the typed one stays pending as a new address.
    private void AdoptAddress(OrderClientSelection selection, TypedDeliveryAddress? typed)
    {
        if (typed is null)
        {
            LoadDeliveryForm(selection);
            return;
        }

        // Matched loosely, so "Main St. 5" typed at the till finds "main st 5" on file instead of
        // adding a duplicate.
        var match = selection.Addresses.FirstOrDefault(a => SamePlace(a, typed.Request));

        // The check is cleared here and re-adopted below only when the form still gives the typed
        // key.
        Current = selection with { AddressId = match?.Id, ZoneCheck = null, Fee = null };
        LoadDeliveryForm(Current);

        // No matching address: the typed one is kept pending and goes on the form again, since
        // `LoadDeliveryForm` just emptied it for a selection with no address id.
        PendingNewAddress = match is null ? typed.Request : null;

        if (match is null)
        {
            SetDeliveryFields(typed.Request);
        }

        // The key is compared after the fields are set, since a chosen address on file may differ
        // in city or postal code from what was typed.
        if (typed.Check is { } check && ZoneKey == typed.Key)
        {
            ZoneCheck = check;
            _zoneKey = ZoneKey;
            _zoneTask = Task.CompletedTask;
        }
    }

    partial void OnPendingNewAddressChanged(ClientAddressRequest? value) => OnPropertyChanged(nameof(PendingNewAddressText));

    /// <summary>Opens the delivery address for editing.</summary>
    public void BeginEditDeliveryAddress()
    {
        DeliveryError = null;
        IsEditingDeliveryAddress = true;
    }

    public void CancelEditDeliveryAddress()
    {
        IsEditingDeliveryAddress = false;
        DeliveryError = null;

        if (Current is null)
        {
            return;
        }

        LoadDeliveryForm(Current);

        // A typed address not yet on file has no `AddressId` on `Current`; put it
        // back on the form so the cancel does not drop it.
        if (!Current.AddressId.HasValue)
        {
            var rest = PendingNewAddress;

            if (rest is not null)
            {
                SetDeliveryFields(rest);
            }
        }

        // Not awaited; the form is back to the saved or pending address and its check runs behind.
        RefreshZoneAsync();
    }

    /// <summary>Saves the edited delivery address when it differs from the one on
    /// file, then leaves edit mode. Returns false when the save failed and edit
    /// mode stays open.</summary>
    public async Task<bool> SaveEditDeliveryAddressAsync()
    {
        var current = Current;

        if (current is null)
        {
            return false;
        }

        DeliveryError = null;

        if (DeliveryAddressChanged)
        {
            IsSavingDeliveryAddress = true;

            var saved = await SaveDeliveryAddressAsync(current);

            IsSavingDeliveryAddress = false;

            if (saved is null)
            {
                return false;
            }

            Current = saved;
            PendingNewAddress = null;

            LoadDeliveryForm(Current);
        }

        IsEditingDeliveryAddress = false;
        // Not awaited; with the address unchanged this reuses a finished check when the key
        // matches.
        RefreshZoneAsync();

        return true;
    }

    private void SetDeliveryFields(ClientAddressRequest r)
    {
        DeliveryStreet = r.Street;
        DeliveryHouseNumber = r.HouseNumber;
        DeliveryFlat = r.Flat ?? string.Empty;
        DeliveryInstructions = InstructionsOf(r.EntryInfo, r.Notes);
        DeliveryCity = CityOr(r.City, DefaultCity);
        DeliveryPostalCode = r.PostalCode ?? string.Empty;
    }

    // Same place: street, number and flat match loosely; city and postal code only
    // where both sides have one.
    private static bool SamePlace(ClientAddressDto a, ClientAddressRequest r) =>
        Loose(a.Street) == Loose(r.Street)
        && Loose(a.HouseNumber) == Loose(r.HouseNumber)
        && Loose(a.Flat) == Loose(r.Flat)
        && Optional(a.City, r.City)
        && Optional(a.PostalCode, r.PostalCode);

    private static string Loose(string? s) =>
        string.Concat((s ?? string.Empty).Where(c => !char.IsWhiteSpace(c) && c != '.')).ToLowerInvariant();

    /// <summary>
    /// An empty side matches anything, so a typed address with no city still finds one on file that
    /// has one.
    /// </summary>
    private static bool Optional(string? x, string? y) =>
        Loose(x).Length == 0 || Loose(y).Length == 0 || Loose(x) == Loose(y);

    /// <summary>Drops the selected client, so the order goes back to walk-in; a
    /// delivery address typed at the till stays on the form.</summary>
    public void Detach()
    {
        // Captured before `Reset` blanks the form; built over the selected address so its entry
        // info and notes carry over.
        var rest = TypesAddressFirst && HasDeliveryAddress ? DeliveryRequest(Current?.Address) : null;

        Reset(null);

        if (rest is not null)
        {
            SetDeliveryFields(rest);
            RefreshZoneAsync();
        }
    }

    /// <summary>The typed delivery address that is not yet on file with the client,
    /// formatted for display; null when there is none.</summary>
    public string? PendingNewAddressText
    {
        get
        {
            var pending = PendingNewAddress;

            if (pending is null)
            {
                return null;
            }

            // The empty id is only for formatting; this DTO is never sent or matched by id.
            return FormatAddress(new ClientAddressDto(
                Guid.Empty, pending.Label, pending.Street, pending.HouseNumber,
                pending.Flat, pending.EntryInfo, pending.City, pending.Region,
                pending.PostalCode, pending.CountryCode, pending.Notes, pending.IsPrimary));
        }
    }

    /// <summary>Puts the pending new address back on the selection in place of a
    /// saved one, and checks its zone.</summary>
    public void SelectPendingAddress()
    {
        var chosen = Current;
        var added = PendingNewAddress;

        if (chosen is null || added is null)
        {
            return;
        }

        Current = chosen with { AddressId = null, ZoneCheck = null, Fee = null };

        LoadDeliveryForm(Current);
        SetDeliveryFields(added);
        RefreshZoneAsync();
    }

    /// <summary>Finishes a delivery: saves a changed or new address, then runs the
    /// zone check so the selection carries the zone and its fee. Returns the
    /// selection unchanged when the order is not a delivery, and null when the
    /// save failed, keeping the cashier on the form.</summary>
    public async Task<OrderClientSelection?> CommitAsync()
    {
        var current = Current;

        // Outside delivery the selection is returned as is, with whatever check it already
        // carries.
        if (current is null || !IsDelivery)
        {
            return Current;
        }

        DeliveryError = null;
        IsCommitting = true;

        try
        {
            if (DeliveryAddressChanged)
            {
                var saved = await SaveDeliveryAddressAsync(current);

                if (saved is null)
                {
                    return null;
                }

                current = saved;
                PendingNewAddress = null;
            }

            // Nothing to check once the save leaves no chosen address or the form has no street
            // and number; fee and zone are cleared.
            if (current.Address is null || !HasDeliveryAddress)
            {
                current = current with { ZoneCheck = null, Fee = null };
                Current = current;

                return current;
            }

            await RefreshZoneAsync();

            // The check is used only if zones are checked and it belongs to the address now on the
            // form; a failed check gives null zone and fee.
            var keyNow = ChecksZones && _zoneKey == ZoneKey ? ZoneCheck : null;

            Current = current with { ZoneCheck = keyNow, Fee = Ordering.TillDeliveryFee.For(keyNow, _feeLine) };

            return Current;
        }
        finally
        {
            IsCommitting = false;
        }
    }

    /// <summary>Writes the delivery form back to the client — over the chosen address,
    /// or as a new one — and returns the selection on the saved address. Null when
    /// the client could not be loaded or saved; <see cref="DeliveryError"/> says why.</summary>
    private async Task<OrderClientSelection?> SaveDeliveryAddressAsync(OrderClientSelection current)
    {
        // The detail is reloaded when missing or for another client, so the update never writes
        // one client's data over another's.
        if (CurrentClient is null || CurrentClient.Id != current.ClientId)
        {
            var fresh = await _clients.GetByIdAsync(current.ClientId);
            CurrentClient = fresh.IsSuccess ? fresh.Data : null;

            if (CurrentClient is null)
            {
                DeliveryError = fresh.ErrorMessage ?? string.Empty;

                return null;
            }
        }

        var client = CurrentClient;

        var chosen = client.Addresses.FirstOrDefault(a => a.Id == current.AddressId);

        // A new address becomes primary only when the client has none yet.
        var edited = chosen is not null
            ? DeliveryRequest(chosen)
            : DeliveryRequest(null) with { IsPrimary = client.Addresses.Count == 0 };

        // Every other address is sent back as it stands; the update replaces the whole list, so
        // any address left out would be lost.
        var addresses = client.Addresses
            .Select(a => a.Id == chosen?.Id
                ? DeliveryRequest(a)
                : new ClientAddressRequest(
                    a.Street, a.HouseNumber, a.City, a.Label,
                    a.Flat, a.EntryInfo, a.Region, a.PostalCode, a.CountryCode,
                    a.Notes, a.IsPrimary))
            .ToList();

        if (chosen is null)
        {
            addresses.Add(edited);
        }

        var result = await _clients.UpdateAsync(client.Id, new UpdateClientRequest(
            client.FirstName,
            client.LastName,
            client.Email,
            client.Notes,
            client.IsActive,
            client.Phones.Select(p => new ClientPhoneRequest(p.Number, p.Description, p.IsPrimary)).ToList(),
            addresses,
            client.Tags.Select(t => t.Id).ToList(),
            client.CompanyName,
            client.TaxId,
            client.SendInvoiceCopies,
            client.InvoiceEmail));

        if (!result.IsSuccess || result.Data is not { } refreshed)
        {
            DeliveryError = result.ErrorMessage ?? string.Empty;

            return null;
        }

        CurrentClient = refreshed;

        // Found by exact content, since the new address's id is only known after the save; no
        // match leaves `Selection` to pick the primary.
        var fromServer = refreshed.Addresses.FirstOrDefault(a => SameAddress(a, edited));

        var selected = Selection(refreshed, current.Card, fromServer?.Id);

        return selected;
    }

    /// <summary>The delivery form as an address request, keeping the label, region,
    /// country and primary flag of <paramref name="original"/> (or a fresh address
    /// when there is none).</summary>
    private ClientAddressRequest DeliveryRequest(ClientAddressDto? original)
    {
        // The till shows entry info and notes as one Instructions line: unchanged,
        // both go back as they were; edited, the whole line goes into the entry info.
        var combined = original is not null && Same(InstructionsOf(original.EntryInfo, original.Notes), DeliveryInstructions);

        return new ClientAddressRequest(
            DeliveryStreet.Trim(),
            DeliveryHouseNumber.Trim(),
            Blank(DeliveryCity),
            original?.Label,
            Blank(DeliveryFlat),
            combined ? original!.EntryInfo : Blank(DeliveryInstructions),
            original?.Region,
            Blank(DeliveryPostalCode),
            original?.CountryCode,
            combined ? original!.Notes : null,
            original?.IsPrimary ?? false);
    }

    /// <summary>The entry info and notes joined into the single Instructions line.</summary>
    public static string InstructionsOf(string? entryInfo, string? notes) =>
        string.Join(", ", new[] { entryInfo, notes }
            .Where(p => !string.IsNullOrWhiteSpace(p))
            .Select(p => p!.Trim()));

    private static bool SameAddress(ClientAddressDto a, ClientAddressRequest r) =>
        Same(a.Street, r.Street)
        && Same(a.HouseNumber, r.HouseNumber)
        && Same(a.Flat, r.Flat)
        && Same(a.EntryInfo, r.EntryInfo)
        && Same(a.City, r.City)
        && Same(a.PostalCode, r.PostalCode)
        && Same(a.Notes, r.Notes);

    /// <summary>
    /// Ordinal and case-sensitive after trimming, stricter than `Loose`; a case change alone counts
    /// as an edit and is saved.
    /// </summary>
    private static bool Same(string? x, string? y) =>
        string.Equals((x ?? string.Empty).Trim(), (y ?? string.Empty).Trim(), StringComparison.Ordinal);

    public async Task<OrderClientSelection?> SaveAddressAsync()
    {
        if (!CanSubmitAddress)
        {
            return null;
        }

        IsSavingAddress = true;
        AddressError = null;

        // A selection may come from the search/adjust path, which knows only the
        // client's id, so pull the detail once if it is missing.
        if (CurrentClient is null && Current is { } current)
        {
            var detail = await _clients.GetByIdAsync(current.ClientId);
            CurrentClient = detail.IsSuccess ? detail.Data : null;

            if (CurrentClient is null)
            {
                AddressError = detail.ErrorMessage;
            }
        }

        if (CurrentClient is not { } client)
        {
            IsSavingAddress = false;

            return null;
        }

        // The whole address list is sent back with the new one last, as the update replaces the
        // list.
        var addresses = client.Addresses
            .Select(a => new ClientAddressRequest(
                a.Street, a.HouseNumber, a.City, a.Label,
                a.Flat, a.EntryInfo, a.Region, a.PostalCode, a.CountryCode,
                a.Notes, a.IsPrimary))
            .ToList();

        // The first address taken is the primary one.
        addresses.Add(new ClientAddressRequest(
            FormStreet.Trim(),
            FormHouseNumber.Trim(),
            Blank(FormCity),
            Blank(FormLabel),
            Blank(FormFlat),
            Blank(FormEntryInfo),
            Region: null,
            Blank(FormPostalCode),
            CountryCode: null,
            Blank(FormAddressNotes),
            IsPrimary: addresses.Count == 0));

        var phones = client.Phones
            .Select(p => new ClientPhoneRequest(p.Number, p.Description, p.IsPrimary))
            .ToList();

        // Snapshot before the save so the new address can be told apart from the stored ones.
        var idsBefore = client.Addresses.Select(a => a.Id).ToHashSet();

        var result = await _clients.UpdateAsync(client.Id, new UpdateClientRequest(
            client.FirstName,
            client.LastName,
            client.Email,
            client.Notes,
            client.IsActive,
            phones,
            addresses,
            client.Tags.Select(t => t.Id).ToList(),
            client.CompanyName,
            client.TaxId,
            client.SendInvoiceCopies,
            client.InvoiceEmail));

        IsSavingAddress = false;

        if (!result.IsSuccess || result.Data is not { } updated)
        {
            AddressError = result.ErrorMessage;

            return null;
        }

        CurrentClient = updated;
        IsAddressMode = false;

        // The address just typed is the one the till needs.
        var sent = addresses[^1];

        // Prefers an address whose id is new and whose content matches, then any matching one,
        // then the last in the list.
        var chosen = updated.Addresses.FirstOrDefault(a => !idsBefore.Contains(a.Id) && SameAddress(a, sent))
                     ?? updated.Addresses.FirstOrDefault(a => SameAddress(a, sent))
                     ?? updated.Addresses.LastOrDefault();

        // With no address found, the previously chosen id is tried, and `Selection` falls back to
        // the primary.
        Current = Selection(updated, Current?.Card, chosen?.Id ?? Current?.AddressId);
        LoadDeliveryForm(Current);
        RefreshZoneAsync();

        return Current;
    }

    /// <summary>Non-null = trimmed value; empty/whitespace = null (nullable field).</summary>
    private static string? Blank(string? s) =>
        string.IsNullOrWhiteSpace(s) ? null : s.Trim();

    /// <summary>"Street HouseNumber/Flat, EntryInfo, PostalCode City", capped at the
    /// stored address length.</summary>
    public static string FormatAddress(ClientAddressDto a)
    {
        var road = string.IsNullOrWhiteSpace(a.Flat)
            ? $"{a.Street} {a.HouseNumber}".Trim()
            : $"{a.Street} {a.HouseNumber}/{a.Flat}".Trim();

        var locality = string.Join(" ", new[] { a.PostalCode, a.City }.Where(p => !string.IsNullOrWhiteSpace(p)));

        var full = string.Join(", ", new[] { road, a.EntryInfo, locality }.Where(p => !string.IsNullOrWhiteSpace(p)));

        // Over 500 characters, the text is cut to the first 500 with no marker.
        return full.Length <= MaxStoredAddressLength ? full : full[..MaxStoredAddressLength];
    }

    /// <summary>
    /// The first name is used even when empty; only a blank last name drops the space.
    /// </summary>
    public static string DisplayNameOf(string firstName, string lastName) =>
        string.IsNullOrWhiteSpace(lastName) ? firstName : $"{firstName} {lastName}";

    private sealed record TypedDeliveryAddress(ClientAddressRequest Request, string Key, DeliveryCheckDto? Check);
}
