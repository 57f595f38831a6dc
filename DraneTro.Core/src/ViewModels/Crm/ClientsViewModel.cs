using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Billing;
using DraneTro.Contracts.CRM;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Order;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.OnlineOrdering;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Crm;

/// <summary>
/// The CRM client ledger. Lists, filters by tag and searches; carries the
/// create/edit form, the tag editor, the client's discount card and the
/// delete confirmation.
/// </summary>
public partial class ClientsViewModel : ObservableObject
{
    private readonly CrmClientService _clients;
    private readonly DiscountCardService _cards;
    private readonly ModuleService _modules;
    private readonly IProfileService _profile;
    private readonly VenueCity? _venueCity;

    public ClientsViewModel(
        CrmClientService clients,
        DiscountCardService cards,
        ModuleService modules,
        IProfileService profile,
        VenueCity? venueCity = null)
    {
        _clients = clients;
        _cards = cards;
        _modules = modules;
        _profile = profile;
        _venueCity = venueCity;
    }

    public bool IsLoggedIn => _profile.IsLoggedIn;

    /// <summary>
    /// Viewing the ledger needs its own permission; anyone who may manage it
    /// may view it too.
    /// </summary>
    public bool CanView => _profile.HasPermission(Permission.ManageClients) || CanManage;

    public bool CanManage => _profile.HasPermission(Permission.ManageClients);

    /// <summary>
    /// Issuing a card is gated on the CRM and Discounts modules being switched
    /// on, and on the issue-card permission.
    /// </summary>
    public bool CanIssueCards => _modules.IsCrmEnabled
        && _modules.IsDiscountsEnabled
        && _profile.HasPermission(Permission.ManageDiscountCards);

    /// <summary>
    /// Viewing a card needs the Discounts module and either the view-all or
    /// the issue-card permission.
    /// </summary>
    public bool CanViewCards => _modules.IsDiscountsEnabled
        && (_profile.HasPermission(Permission.ViewDiscounts)
            || _profile.HasPermission(Permission.ManageDiscountCards));

    [ObservableProperty] private string? _error;
    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty]
    private string _searchQuery = string.Empty;
    [ObservableProperty]
    private List<ClientListItemDto> _clientsList = [];
    [ObservableProperty]
    private List<ClientTagDto> _tags = [];
    [ObservableProperty]
    private Guid? _tagFilterId;
    [ObservableProperty]
    private bool _includeInactive;

    [ObservableProperty]
    private ClientSort _sortColumn;
    [ObservableProperty]
    private bool _sortAscending = true;
    [ObservableProperty]
    private int _page = 1;

    partial void OnClientsListChanged(List<ClientListItemDto> value) => NotifyList();

    partial void OnSortColumnChanged(ClientSort value) => NotifyListRewound();

    partial void OnSortAscendingChanged(bool value) => NotifyListRewound();

    partial void OnPageChanged(int value) => NotifyList();

    // Sorting the entire ledger on every property read is wasteful; the
    // result is cached until the list or the ordering changes.
    private List<ClientListItemDto>? _sortedCache;

    // Guards against a slow earlier request landing after a newer one has been
    // queued.
    private int _reloadGeneration;

    // --- Create / edit form ------------------------------------------------

    [ObservableProperty] private bool _isEditMode;
    [ObservableProperty] private Guid? _editingId;
    [ObservableProperty] private string _formFirstName = string.Empty;
    [ObservableProperty] private string _formLastName = string.Empty;
    [ObservableProperty] private string _formEmail = string.Empty;
    [ObservableProperty] private string _formNotes = string.Empty;
    [ObservableProperty] private bool _formIsActive = true;
    [ObservableProperty] private string _formCompanyName = string.Empty;
    [ObservableProperty] private string _formTaxId = string.Empty;
    /// <summary>
    /// The customer's own choice on invoice copies — null means "decide by the
    /// rule". The UI reads the resolved value through
    /// <see cref="FormSendsInvoiceCopies"/>.
    /// </summary>
    [ObservableProperty]
    private bool? _formSendInvoiceCopies;
    [ObservableProperty]
    private string _formInvoiceEmail = string.Empty;

    partial void OnFormFirstNameChanged(string value) => NotifyValidity();

    partial void OnFormEmailChanged(string value) => NotifyValidity();

    /// <summary>
    /// The company name feeds only the invoice-copy default, so only that property is refreshed,
    /// not the validity set.
    /// </summary>
    partial void OnFormCompanyNameChanged(string value) => OnPropertyChanged(nameof(FormSendsInvoiceCopies));

    partial void OnFormTaxIdChanged(string value) => NotifyValidity();

    partial void OnFormSendInvoiceCopiesChanged(bool? value) => OnPropertyChanged(nameof(FormSendsInvoiceCopies));

    partial void OnFormInvoiceEmailChanged(string value) => NotifyValidity();

    /// <summary>
    /// What would be sent, which is not always what's stored: with no explicit
    /// choice the rule for the client decides.
    /// </summary>
    public bool FormSendsInvoiceCopies =>
        FormSendInvoiceCopies ?? InvoiceCopyRules.SendsByDefaultForClient(FormCompanyName, FormTaxId);

    /// <summary>Non-blank but not an address.</summary>
    public bool InvoiceEmailInvalid => !EmailRules.IsValid(FormInvoiceEmail);

    public bool FormIssueCard
    {
        get => _formIssueCard;
        set => SetProperty(ref _formIssueCard, value);
    }
    private bool _formIssueCard;

    /// <summary>Invoicing is its own module; the toggle means nothing if Invoicing is off.</summary>
    public bool IsInvoicingVisible => _modules.IsInvoicingEnabled;

    public decimal FormCardDiscountPercent
    {
        get => _formCardDiscountPercent;
        set => SetProperty(ref _formCardDiscountPercent, value);
    }
    private decimal _formCardDiscountPercent;

    public List<PhoneRow> FormPhones { get; } = [];
    public List<AddressRow> FormAddresses { get; } = [];
    public HashSet<Guid> FormTagIds { get; } = [];
    [ObservableProperty] private string? _submitError;
    /// <summary>The client was saved, and the extra step after it didn't go.</summary>
    [ObservableProperty] private string? _saveWarning;
    /// <summary>The client was deleted, but its card wasn't — may already have been gone.</summary>
    [ObservableProperty] private string? _deleteWarning;
    [ObservableProperty] private bool _isSubmitting;
    [ObservableProperty] private string? _tagError;

    [ObservableProperty] private DiscountCardDto? _cardForClient;
    [ObservableProperty] private ClientListItemDto? _cardClient;
    [ObservableProperty] private bool _cardLoading;
    [ObservableProperty] private string? _cardError;

    /// <summary>Set by <see cref="IssueCardForAsync"/>; callers need the reason, not just the failure.</summary>
    private string? _lastCardError;

    private static int _nextRowKey;

    /// <summary>One row of the create/edit form — minted once, for list stability.</summary>
    public class PhoneRow
    {
        /// <summary>
        /// Keys come from one static counter shared by phone and address rows across all instances,
        /// so no two rows ever share a key within the process. The counter is not incremented
        /// atomically.
        /// </summary>
        public int Key { get; } = _nextRowKey++;
        public string Number { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public bool IsPrimary { get; set; }

        /// <summary>
        /// The view sets and reads this; nothing in this class does.
        /// </summary>
        public int InputKey { get; set; }
    }

    public class AddressRow
    {
        public int Key { get; } = _nextRowKey++;
        public string Label { get; set; } = string.Empty;
        public string Street { get; set; } = string.Empty;
        public string HouseNumber { get; set; } = string.Empty;
        public string Flat { get; set; } = string.Empty;
        public string EntryInfo { get; set; } = string.Empty;
        public string City { get; set; } = string.Empty;
        public string Region { get; set; } = string.Empty;
        public string PostalCode { get; set; } = string.Empty;
        public string CountryCode { get; set; } = string.Empty;
        public string Notes { get; set; } = string.Empty;
        public bool IsPrimary { get; set; }

        /// <summary>One box for "entrance / floor" — stored apart, shown together again.</summary>
        public string Instructions
        {
            get => ClientPickerViewModel.InstructionsOf(EntryInfo, Notes);
            set
            {
                // Whatever is typed goes into EntryInfo and clears Notes, so a saved row that had
                // notes loses them once this box is edited.
                EntryInfo = value;
                Notes = string.Empty;
            }
        }

        /// <summary>
        /// A composer with nothing typed — indistinguishable from an
        /// untouched one once the default city fills it.
        /// </summary>
        public bool IsBlank =>
            string.IsNullOrWhiteSpace(Street)
            && string.IsNullOrWhiteSpace(HouseNumber)
            && (string.IsNullOrWhiteSpace(City) || City == _defaultCity)
            && string.IsNullOrWhiteSpace(Label);

        private string? _defaultCity;

        /// <summary>
        /// Fill an empty city with the venue's city.
        /// </summary>
        public bool UseDefaultCity(string? city)
        {
            // An existing city is never overwritten. The city recorded here is what lets IsBlank
            // treat a row that holds only this value as untouched.
            if (string.IsNullOrWhiteSpace(city) || !string.IsNullOrWhiteSpace(City))
                return false;

            City = _defaultCity = city;
            return true;
        }

        /// <summary>The server requires both the street and its number.</summary>
        public bool IsComplete =>
            !string.IsNullOrWhiteSpace(Street)
            && !string.IsNullOrWhiteSpace(HouseNumber);
    }

    /// <remarks>
    /// The server would reject a half-filled row anyway, but that rejects the
    /// whole client — so the button waits instead.
    /// </remarks>
    public bool CanSubmit =>
        HasName
        && HasContact
        && EmailError is null
        && !TaxIdInvalid
        && !InvoiceEmailInvalid
        && !IsSubmitting
        && FormPhones.All(p => string.IsNullOrWhiteSpace(p.Number) || HasDigit(p.Number))
        && FormAddresses.All(a => a.IsBlank || a.IsComplete);

    public bool HasName => !string.IsNullOrWhiteSpace(FormFirstName);

    /// <summary>
    /// At least one way to reach them: a valid email or a phone number.
    /// </summary>
    public bool HasContact =>
        (!string.IsNullOrWhiteSpace(FormEmail) && EmailError is null)
        || FormPhones.Any(p => !string.IsNullOrWhiteSpace(p.Number));

    public string? EmailError
        => EmailRules.IsValid(FormEmail) ? null : "invalid";

    public bool TaxIdInvalid =>
        TaxIdRules.LooksLikePolishNip(FormTaxId) && !TaxIdRules.IsValidPolishNip(FormTaxId);

    private static bool HasDigit(string s)
    {
        foreach (var c in s)
            if (char.IsAsciiDigit(c)) return true;
        return false;
    }

    public void BeginCreate()
    {
        IsEditMode = false;
        EditingId = null;
        FormFirstName = FormLastName = FormEmail = FormNotes = string.Empty;
        FormCompanyName = FormTaxId = FormInvoiceEmail = string.Empty;
        FormSendInvoiceCopies = null;
        FormIsActive = true;
        FormPhones.Clear();
        FormAddresses.Clear();
        FormTagIds.Clear();
        // A card is pre-ticked only when the staff member may issue cards and the venue switched
        // on automatic cards. The percent below is set either way.
        FormIssueCard = CanIssueCards && _modules.IsCrmAutoCreateCardEnabled;
        FormCardDiscountPercent = _modules.CrmInitialDiscountPercent;
        SubmitError = null;
        IsSubmitting = false;
        NotifyForm();
    }

    public void BeginEdit(ClientDto client)
    {
        IsEditMode = true;
        EditingId = client.Id;
        FormFirstName = client.FirstName;
        FormLastName = client.LastName ?? string.Empty;
        FormEmail = client.Email ?? string.Empty;
        FormNotes = client.Notes ?? string.Empty;
        FormIsActive = client.IsActive;
        FormCompanyName = client.CompanyName ?? string.Empty;
        FormTaxId = client.TaxId ?? string.Empty;
        FormSendInvoiceCopies = client.SendInvoiceCopies;
        FormInvoiceEmail = client.InvoiceEmail ?? string.Empty;

        FormPhones.Clear();
        foreach (var p in client.Phones)
            FormPhones.Add(new PhoneRow
            {
                Number = p.Number,
                Description = p.Description ?? string.Empty,
                IsPrimary = p.IsPrimary,
            });

        FormAddresses.Clear();
        foreach (var a in client.Addresses)
            FormAddresses.Add(new AddressRow
            {
                Label = a.Label ?? string.Empty,
                Street = a.Street,
                HouseNumber = a.HouseNumber,
                Flat = a.Flat ?? string.Empty,
                EntryInfo = a.EntryInfo ?? string.Empty,
                City = a.City ?? string.Empty,
                Region = a.Region ?? string.Empty,
                PostalCode = a.PostalCode ?? string.Empty,
                CountryCode = a.CountryCode ?? string.Empty,
                Notes = a.Notes ?? string.Empty,
                IsPrimary = a.IsPrimary,
            });

        // Existing rows without a city take the venue's city too, as new ones do.
        foreach (var r in FormAddresses)
            r.UseDefaultCity(_venueCity?.Known);

        FormTagIds.Clear();
        foreach (var t in client.Tags)
            FormTagIds.Add(t.Id);

        // Editing never issues a card, so the toggle is forced off.
        FormIssueCard = false;
        SubmitError = null;
        IsSubmitting = false;
        NotifyForm();
    }

    // Bindable setters on the row POCOs don't reach the parent's CanSubmit,
    // so the view calls this as a field grows or shrinks past a threshold.
    public void NotifyRowsChanged() => NotifyValidity();

    public void AddPhone()
    {
        // The first row added becomes primary. Later rows start as non-primary.
        FormPhones.Add(new PhoneRow { IsPrimary = FormPhones.Count == 0 });
        NotifyForm();
    }

    public void RemovePhone(int index)
    {
        // Only the upper bound is checked, so a negative index is not caught here.
        if (index >= FormPhones.Count) return;
        FormPhones.RemoveAt(index);
        NotifyForm();
    }

    public void AddAddress()
    {
        var row = new AddressRow { IsPrimary = FormAddresses.Count == 0 };
        row.UseDefaultCity(_venueCity?.Known);
        FormAddresses.Add(row);
        NotifyForm();
    }

    /// <summary>
    /// Looks up the venue's city and fills it into every address row that
    /// has none yet.
    /// </summary>
    private async Task FillVenueCityAsync()
    {
        if (_venueCity is null) return;
        var city = await _venueCity.GetAsync();
        if (city is null) return;

        // Every blank row, not just index 0.
        var filled = FormAddresses.Count(r => r.UseDefaultCity(city));
        if (filled > 0) NotifyForm();
    }

    public void RemoveAddress(int index)
    {
        if (index >= FormAddresses.Count) return;
        FormAddresses.RemoveAt(index);
        NotifyForm();
    }

    public void ToggleTag(Guid tagId)
    {
        // When Remove finds nothing to remove the id is added, so each call flips the tag's
        // membership.
        if (!FormTagIds.Remove(tagId)) FormTagIds.Add(tagId);
        NotifyForm();
    }

    public void SetPrimaryPhone(int index)
    {
        // Exactly one row ends up primary. An index out of range clears the primary flag from
        // every row.
        for (var i = 0; i < FormPhones.Count; i++)
            FormPhones[i].IsPrimary = i == index;
        NotifyForm();
    }

    public void SetPrimaryAddress(int index)
    {
        for (var i = 0; i < FormAddresses.Count; i++)
            FormAddresses[i].IsPrimary = i == index;
        NotifyForm();
    }

    private void NotifyValidity()
    {
        OnPropertyChanged(nameof(TaxIdInvalid));
        OnPropertyChanged(nameof(InvoiceEmailInvalid));
        OnPropertyChanged(nameof(FormSendsInvoiceCopies));
        OnPropertyChanged(nameof(HasName));
        OnPropertyChanged(nameof(HasContact));
        OnPropertyChanged(nameof(EmailError));
        OnPropertyChanged(nameof(CanSubmit));
    }

    private void NotifyForm()
    {
        OnPropertyChanged(nameof(FormPhones));
        OnPropertyChanged(nameof(FormAddresses));
        OnPropertyChanged(nameof(FormTagIds));
        NotifyValidity();
    }

    /// <summary>
    /// Returns true if the client was saved. On create this adds the
    /// client; on edit it updates the existing one.
    ///
    /// A card is only ever asked for on create — editing a client
    /// never re-issues one — and a failed issue does not undo the save;
    /// it is reported through <see cref="SaveWarning"/> instead.
    /// </summary>
    public async Task<bool> SubmitAsync()
    {
        if (!CanSubmit) return false;

        IsSubmitting = true;
        SubmitError = null;
        SaveWarning = null;

        // Phone rows with no number are dropped rather than sent. CanSubmit has already held back
        // any non-blank number that contains no digit.
        var phones = FormPhones
            .Where(p => !string.IsNullOrWhiteSpace(p.Number))
            .Select(p => new ClientPhoneRequest(
                p.Number.Trim(),
                Blank(p.Description),
                p.IsPrimary))
            .ToList();

        // Only rows with both street and house number are sent. CanSubmit has already blocked
        // half-filled rows, so anything dropped here is a blank row.
        var addresses = FormAddresses
            .Where(a => a.IsComplete)
            .Select(a => new ClientAddressRequest(
                a.Street.Trim(),
                a.HouseNumber.Trim(),
                Blank(a.City),
                Blank(a.Label),
                Blank(a.Flat),
                Blank(a.EntryInfo),
                Blank(a.Region),
                Blank(a.PostalCode),
                Blank(a.CountryCode),
                Blank(a.Notes),
                a.IsPrimary))
            .ToList();

        var tags = FormTagIds.ToList();

        // The update path runs only when the form is in edit mode and has an id. Edit mode with a
        // null id falls through to create.
        var result = IsEditMode && EditingId is { } id
            ? await _clients.UpdateAsync(id, new UpdateClientRequest(
                FormFirstName.Trim(),
                Blank(FormLastName),
                Blank(FormEmail),
                Blank(FormNotes),
                FormIsActive,
                phones,
                addresses,
                tags,
                Blank(FormCompanyName),
                Blank(FormTaxId),
                FormSendInvoiceCopies,
                EmailRules.Normalize(FormInvoiceEmail)))
            : await _clients.CreateAsync(new CreateClientRequest(
                FormFirstName.Trim(),
                Blank(FormLastName),
                Blank(FormEmail),
                Blank(FormNotes),
                phones,
                addresses,
                tags,
                Blank(FormCompanyName),
                Blank(FormTaxId),
                FormSendInvoiceCopies,
                EmailRules.Normalize(FormInvoiceEmail)));

        // The flag stays set through the card step and the reload, so CanSubmit stays false
        // while those still run.
        if (!result.IsSuccess)
        {
            IsSubmitting = false;
            SubmitError = result.ErrorMessage;
            return false;
        }

        // Only a create issues a card, and only when the server returned the new client. A failed
        // card leaves the save in place and puts the reason into SaveWarning, or an empty string
        // when no reason was given.
        if (!IsEditMode && FormIssueCard && result.Data is { } client)
        {
            var card = await IssueCardForAsync(client);
            if (card is null) SaveWarning = _lastCardError ?? string.Empty;
        }

        // Reload so the new or changed client shows in the list in its server-side form.
        await ReloadAsync();
        IsSubmitting = false;
        return true;
    }

    /// <summary>
    /// Issue the client's card. Returns null on failure and leaves the reason
    /// in <see cref="_lastCardError"/>.
    /// </summary>
    private async Task<DiscountCardDto?> IssueCardForAsync(ClientDto client)
    {
        _lastCardError = null;

        // One unscoped condition carries the card holder's discount.
        List<CreateDiscountCardConditionRequest> conditions =
            FormCardDiscountPercent > 0
                ? [
                    new CreateDiscountCardConditionRequest(
                        null,
                        null,
                        FormCardDiscountPercent),
                  ]
                : [];

        var result = await _cards.CreateAsync(new CreateDiscountCardRequest(
            DisplayNameOf(client),
            client.FirstName,
            client.LastName,
            client.Email,
            client.Phones.FirstOrDefault(p => p.IsPrimary)?.Number
                ?? client.Phones.FirstOrDefault()?.Number,
            conditions,
            null,
            client.Id));

        if (result.IsSuccess) return result.Data;

        _lastCardError = result.ErrorMessage;
        return null;
    }

    /// <summary>Inspect one client's card.</summary>
    public async Task OpenCardAsync(ClientListItemDto client)
    {
        CardClient = client;
        CardForClient = null;
        CardError = null;
        CardLoading = true;

        // A fresh card takes the venue's current setting.
        FormCardDiscountPercent = _modules.CrmInitialDiscountPercent;

        var result = await _cards.GetByClientAsync(client.Id);

        CardLoading = false;
        if (result.IsSuccess) CardForClient = result.Data;
        else CardError = result.ErrorMessage;
    }

    /// <summary>
    /// Issue a card for the client already on the desk — the common
    /// afterthought case ("this one's a regular"), where the client
    /// was entered without one.
    ///
    /// Refetches the full client first: <see cref="ClientDto"/> carries
    /// the phones, which <see cref="ClientListItemDto"/> doesn't.
    /// </summary>
    public async Task<bool> IssueCardForCurrentAsync()
    {
        if (CardClient is not { } client) return false;

        CardLoading = true;
        CardError = null;
        _lastCardError = null;

        var full = await _clients.GetByIdAsync(client.Id);
        var card = full.IsSuccess && full.Data is { } c
            ? await IssueCardForAsync(c)
            : null;

        CardLoading = false;
        if (card is null)
        {
            // The real reason, not just the symptom — see IssueCardForAsync.
            CardError = _lastCardError ?? full.ErrorMessage;
            return false;
        }

        CardForClient = card;
        return true;
    }

    /// <summary>
    /// First name, followed by the last name when there is one.
    /// </summary>
    public static string DisplayNameOf(ClientDto c) =>
        string.IsNullOrWhiteSpace(c.LastName)
            ? c.FirstName
            : $"{c.FirstName} {c.LastName}";

    public static string DisplayNameOf(ClientListItemDto c) =>
        string.IsNullOrWhiteSpace(c.LastName)
            ? c.FirstName
            : $"{c.FirstName} {c.LastName}";

    /// <summary>One client in full, by id — for the detail window.</summary>
    public async Task<ClientDto?> GetDetailAsync(Guid id)
    {
        var result = await _clients.GetByIdAsync(id);
        return result.IsSuccess ? result.Data : null;
    }

    public async Task LoadAsync()
    {
        IsLoading = true;
        Error = null;
        // The city lookup is not awaited, so a slow or missing city never delays the tag or client
        // load. Rows added before it answers are filled when it does, and only if their city is
        // still blank.
        FillVenueCityAsync();

        var tags = await _clients.GetTagsAsync();
        if (tags.IsSuccess)
            Tags = tags.Data ?? [];

        await ReloadAsync();
    }

    public async Task ReloadAsync()
    {
        // Each call takes a new number, and a response is applied only while its number is still
        // the latest. When two reloads overlap, the older one therefore never overwrites the newer
        // list, error or loading flag.
        var generation = ++_reloadGeneration;

        IsLoading = true;
        Error = null;

        var result = await _clients.GetAllAsync(
            SearchQuery,
            TagFilterId,
            IncludeInactive);

        // A slow request can complete after a newer one; its result is dropped.
        if (generation != _reloadGeneration)
            return;

        IsLoading = false;

        if (!result.IsSuccess)
        {
            Error = result.ErrorMessage;
            return;
        }

        ClientsList = result.Data ?? [];
        // A fresh result always restarts at the first page. If the list shrank, a later page might
        // no longer exist.
        Page = 1;
    }

    // --- Ordering and paging -----------------------------------------------

    public List<ClientListItemDto> SortedClients => _sortedCache ??= Sort(ClientsList);

    /// <summary>
    /// Page clamping is left to ListView. Page itself may briefly hold a value past the end until
    /// GoToPage or a reload resets it.
    /// </summary>
    public List<ClientListItemDto> PagedClients => ListView.Page(SortedClients, Page);

    public int TotalPages => ListView.TotalPages(SortedClients.Count);

    public int SafePage => ListView.SafePage(Page, SortedClients.Count);

    public void GoToPage(int page) => Page = ListView.SafePage(page, SortedClients.Count);

    public void SortBy(ClientSort column)
    {
        // Clicking the active column flips its direction. Clicking another column starts it
        // ascending.
        if (SortColumn == column) SortAscending = !SortAscending;
        else
        {
            SortColumn = column;
            SortAscending = true;
        }
    }

    private void NotifyListRewound()
    {
        // A new sort column or direction restarts at page one. Staying on page 4 of a reordered
        // list would show an unrelated slice.
        Page = 1;
        NotifyList();
    }

    private void NotifyList()
    {
        // The cache must be dropped before the notifications go out, or bound readers would get
        // the old order back from SortedClients.
        _sortedCache = null;
        OnPropertyChanged(nameof(SortedClients));
        OnPropertyChanged(nameof(PagedClients));
        OnPropertyChanged(nameof(TotalPages));
        OnPropertyChanged(nameof(SafePage));
    }

    private List<ClientListItemDto> Sort(List<ClientListItemDto> items)
    {
        IEnumerable<ClientListItemDto> sorted = SortColumn switch
        {
            ClientSort.Phone   => Order(items, c => c.PrimaryPhone),
            ClientSort.Email   => Order(items, c => c.Email),
            ClientSort.Created => SortAscending
                ? items.OrderBy(c => c.CreatedAt) : items.OrderByDescending(c => c.CreatedAt),
            _                  => Order(items, c => string.IsNullOrWhiteSpace(c.LastName)
                                    ? c.FirstName : c.LastName),
        };
        return sorted.ToList();
    }

    private IEnumerable<ClientListItemDto> Order(List<ClientListItemDto> items,
        Func<ClientListItemDto, string?> key)
    {
        // Blanks last whichever way the column runs — a client who gave no
        // phone shouldn't read as the alphabetical start of the sorted list.
        return SortAscending
            ? items.OrderBy(c => string.IsNullOrWhiteSpace(key(c)))
                .ThenBy(key, StringComparer.CurrentCultureIgnoreCase)
            : items.OrderBy(c => string.IsNullOrWhiteSpace(key(c)))
                .ThenByDescending(key, StringComparer.CurrentCultureIgnoreCase);
    }

    /// <summary>Normalize empty strings to null at the boundary.</summary>
    private static string? Blank(string? value)
    {
        // Any whitespace-only value, including an empty string, becomes null, and any other value
        // is trimmed.
        return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
    }

    // --- Tag CRUD (modal) ----------------------------------------------------

    [ObservableProperty] private Guid? _editingTagId;
    [ObservableProperty] private string _tagName = string.Empty;
    [ObservableProperty] private string _tagColour = string.Empty;
    [ObservableProperty] private bool _tagSaving;

    partial void OnTagNameChanged(string value) => OnPropertyChanged(nameof(CanSubmitTag));

    public bool CanSubmitTag => !string.IsNullOrWhiteSpace(TagName) && !TagSaving;

    public async Task LoadTagsAsync()
    {
        var result = await _clients.GetTagsAsync();
        if (result.IsSuccess)
            Tags = result.Data ?? [];
    }

    public void BeginCreateTag()
    {
        EditingTagId = null;
        TagName = string.Empty;
        TagColour = string.Empty;
        TagError = null;
    }

    public void BeginEditTag(ClientTagDto tag)
    {
        EditingTagId = tag.Id;
        TagName = tag.Name;
        TagColour = tag.Colour ?? string.Empty;
        TagError = null;
    }

    /// <summary>Returns true on a successful create/update.</summary>
    public async Task<bool> SubmitTagAsync()
    {
        if (!CanSubmitTag) return false;

        TagSaving = true;
        TagError = null;

        // A blank colour is sent as null, and a non-blank one is trimmed.
        var colour = string.IsNullOrWhiteSpace(TagColour) ? null : TagColour.Trim();

        var result = EditingTagId is { } id
            ? await _clients.UpdateTagAsync(id, new UpdateClientTagRequest(TagName.Trim(), colour))
            : await _clients.CreateTagAsync(new CreateClientTagRequest(TagName.Trim(), colour));

        TagSaving = false;
        if (!result.IsSuccess)
        {
            TagError = result.ErrorMessage;
            return false;
        }

        await LoadTagsAsync();
        return true;
    }

    public async Task<bool> DeleteTagAsync(Guid id)
    {
        TagError = null;

        var result = await _clients.DeleteTagAsync(id);
        if (!result.IsSuccess)
        {
            // Deleting a filtered tag would leave the filter pointing at a
            // ghost, but a refused delete must not touch the filter either.
            TagError = result.ErrorMessage;
            return false;
        }

        // The filter is cleared only after a successful delete, so a tag the server refused to
        // delete stays selected.
        if (TagFilterId == id) TagFilterId = null;

        await LoadTagsAsync();
        return true;
    }

    // --- Delete client -------------------------------------------------------

    [ObservableProperty] private Guid? _deleteTargetId;
    [ObservableProperty] private string _deleteTargetName = string.Empty;
    [ObservableProperty] private string? _deleteError;

    public void BeginDelete(ClientListItemDto client)
    {
        DeleteTargetId = client.Id;
        // The same name rule as DisplayNameOf for list items, applied inline.
        DeleteTargetName = string.IsNullOrWhiteSpace(client.LastName)
            ? client.FirstName
            : $"{client.FirstName} {client.LastName}";
        DeleteError = null;
    }

    /// <summary>Returns true when the client was deleted.</summary>
    /// <remarks>
    /// A card left pointing at a client that no longer exists is only
    /// harmless until a station needs to work out whose it is — so when
    /// there is one, it goes with them. If that call fails the client
    /// still went, and <see cref="DeleteWarning"/> says where the stray
    /// card is.
    /// </remarks>
    public async Task<bool> ConfirmDeleteAsync()
    {
        if (DeleteTargetId is not { } id) return false;

        DeleteWarning = null;

        // Before the delete, or there is nothing left to look up. Without the
        // right to view cards, no lookup is made.
        DiscountCardDto? card = null;
        var lookupFailed = false;
        if (CanViewCards)
        {
            var found = await _cards.GetByClientAsync(id);
            if (found.IsSuccess) card = found.Data;
            else lookupFailed = true;
        }

        var result = await _clients.DeleteAsync(id);
        if (!result.IsSuccess)
        {
            DeleteError = result.ErrorMessage;
            return false;
        }

        if (card is not null)
        {
            // Removing the card needs the issue-card permission. Without it the card is left in
            // place and reported as a stray in DeleteWarning, just as a failed delete call would
            // be.
            var deleted = _profile.HasPermission(Permission.ManageDiscountCards)
                ? await _cards.DeleteAsync(card.Id)
                : null;

            // A null outcome is the same dead end as a failed call — if the card
            // still exists, nothing here can remove it any more.
            if (deleted is not { IsSuccess: true })
                DeleteWarning = card.CardNumber.ToString("D5");
        }

        // The lookup failed, so whether a card is left is unknown. Blank — not
        // a number — so the dialog's one sentence still applies.
        else if (lookupFailed)
            DeleteWarning = string.Empty;

        ClientsList = ClientsList.Where(c => c.Id != id).ToList();
        DeleteTargetId = null;
        return true;
    }
}
