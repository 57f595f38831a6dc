using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Billing;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.CRM;
using DraneTro.Contracts.Printer;
using DraneTro.Core.Formatting;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Printing;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.ViewModels.Crm;

namespace DraneTro.Core.ViewModels.Invoicing;

public partial class IssueInvoiceViewModel : ObservableObject
{
    public const string PolandCode = "PL";
    private const int MaxCrmResults = 30;
    public TimeSpan KsefPoll { get; set; } = TimeSpan.FromSeconds(2);
    public TimeSpan KsefWait { get; set; } = TimeSpan.FromSeconds(60);

    private readonly SalesInvoiceService _invoices;
    private readonly CrmClientService _crm;
    private readonly IProfileService _profile;
    private readonly ModuleService _modules;
    private readonly InvoicePrinter? _printer;

    private IReadOnlyList<ClientListItemDto>? _crmAll;

    [ObservableProperty]
    private Guid _orderId;

    [ObservableProperty]
    private bool _isChecking;

    [ObservableProperty]
    private SalesDocumentSummaryDto? _existingInvoice;

    [ObservableProperty]
    private InvoiceBuyerKind _buyerKind = InvoiceBuyerKind.Business;

    [ObservableProperty]
    private string _name = string.Empty;

    [ObservableProperty]
    private string _taxId = string.Empty;

    [ObservableProperty]
    private string _taxIdCountry = PolandCode;

    [ObservableProperty]
    private string _address = string.Empty;

    [ObservableProperty]
    private string _email = string.Empty;

    [ObservableProperty]
    private bool? _sendCopyChoice;

    private bool? _clientSendsCopies;

    /// <summary>
    /// The user's explicit choice wins, then the linked client's setting, then the default for the
    /// buyer kind, country and KSeF mode; the country is passed only for businesses.
    /// </summary>
    public bool SendCopy =>
        SendCopyChoice ?? _clientSendsCopies
        ?? InvoiceCopyRules.SendsByDefault(BuyerKind, IsBusiness ? TaxIdCountry : null, UsesKsef);

    [ObservableProperty]
    private bool _isSubmitting;

    [ObservableProperty]
    private string? _submitError;

    [ObservableProperty]
    private string _crmSearch = string.Empty;

    [ObservableProperty]
    private List<ClientListItemDto> _crmResults = new();

    [ObservableProperty]
    private bool _isSearchingCrm;

    [ObservableProperty]
    private bool _crmNoMatches;

    [ObservableProperty]
    private Guid? _clientId;

    [ObservableProperty]
    private string? _clientName;

    [ObservableProperty]
    private bool _saveToCrm;

    [ObservableProperty]
    private ViesCheckDto? _vies;

    [ObservableProperty]
    private bool _isCheckingVies;

    [ObservableProperty]
    private string? _viesError;

    /// <summary>The quick flow is available only when an invoice printer is configured.</summary>
    public bool CanPrintSlip => _printer is not null;

    /// <summary>The taxpayer lookup reported the buyer as not registered for VAT.</summary>
    public bool FoundNotVatPayer => FoundVatStatus == TaxpayerVatStatus.NotRegistered;

    private Guid? _createdClientId;

    [ObservableProperty]
    private QuickInvoiceStage _stage;

    [ObservableProperty]
    private bool _isQuick;

    [ObservableProperty]
    private bool _isLookingUp;

    [ObservableProperty]
    private TaxpayerLookupSource? _foundIn;

    [ObservableProperty]
    private TaxpayerVatStatus _foundVatStatus = TaxpayerVatStatus.Unknown;

    [ObservableProperty]
    private string? _lookupMessage;

    [ObservableProperty]
    private SalesDocumentDto? _issued;

    [ObservableProperty]
    private string? _printError;

    [ObservableProperty]
    private bool _isPrinting;

    [ObservableProperty]
    private InvoicePrintoutJobData? _preview;

    /// <summary>
    /// Window session: every reset advances it, so results that arrive for an earlier
    /// session are ignored.
    /// </summary>
    private int _session;

    /// <summary>Cancels the running wait for the KSeF status.</summary>
    private CancellationTokenSource? _wait;

    [ObservableProperty]
    private bool _canGoBackToConfirm;

    /// <summary>
    /// Buyer details taken before «edit», restored by <see cref="BackToConfirm"/>.
    /// </summary>
    private BuyerSnapshot? _beforeEdit;

    /// <summary>
    /// Sent with every issue request of this session; it is renewed only by ResetForm.
    /// </summary>
    private Guid _idempotencyKey = Guid.NewGuid();

    public IssueInvoiceViewModel(
        SalesInvoiceService invoices,
        CrmClientService crm,
        IProfileService profile,
        ModuleService modules,
        InvoicePrinter? printer = null)
    {
        _invoices = invoices;
        _crm = crm;
        _profile = profile;
        _modules = modules;
        _printer = printer;
    }

    /// <summary>
    /// Issuing needs the invoicing module and the issue permission. CRM search needs the CRM
    /// module and permission to view or manage clients; saving a buyer needs permission to manage them.
    /// </summary>
    public bool CanIssue => _modules.IsInvoicingEnabled && _profile.HasPermission(Permission.IssueInvoices);

    public bool CanUseCrm =>
        _modules.IsCrmEnabled
        && (_profile.HasPermission(Permission.ViewClients) || _profile.HasPermission(Permission.ManageClients));
    public bool CanSaveToCrm =>
        _modules.IsCrmEnabled && _profile.HasPermission(Permission.ManageClients);
    public bool UsesKsef => _modules.UsesKsef;
    /// <summary>
    /// Country from the module settings, upper-case two-letter code; Poland when none is set.
    /// </summary>
    public string HomeCountry =>
        string.IsNullOrWhiteSpace(_modules.CountryCode) ? PolandCode : _modules.CountryCode.Trim().ToUpperInvariant();

    public bool ShowSendCopy => !string.IsNullOrWhiteSpace(Email) && !EmailInvalid;

    public bool ShowSaveToCrm => CanSaveToCrm && ClientId is null;

    public bool SaveToCrmNeedsEmail => ShowSaveToCrm && SaveToCrm && string.IsNullOrWhiteSpace(Email);

    // ---------- CRM ----------

    public async Task LoadCrmSuggestionsAsync()
    {
        // Skipped when the user may not use CRM, a client is already linked, or a load is running,
        // so two loads never overlap.
        if (!CanUseCrm || ClientId is not null || IsSearchingCrm)
            return;

        // All clients are loaded once per form session and filtered locally; ResetForm drops the
        // cache.
        if (_crmAll is null)
        {
            IsSearchingCrm = true;
            var result = await _crm.GetAllAsync(null);
            IsSearchingCrm = false;
            // On failure the cache stays null, so the next call tries the load again.
            if (!result.IsSuccess || result.Data is null)
                return;

            _crmAll = result.Data;
        }

        FilterCrm();
    }

    /// <summary>
    /// Filters the loaded clients by name, company, tax id or e-mail; with three or more digits
    /// typed, also by the digits of the phone number and the tax id.
    /// </summary>
    private void FilterCrm()
    {
        // With a client linked, the suggestion list is emptied rather than filtered.
        if (_crmAll is null || ClientId is not null)
        {
            ClearCrmResults();
            return;
        }

        var term = CrmSearch.Trim();
        // An empty search shows the first MaxCrmResults clients unfiltered.
        var matches = term.Length == 0
            ? _crmAll
            : _crmAll.Where(c => MatchesCrm(c, term));

        CrmResults = matches.Take(MaxCrmResults).ToList();
        CrmNoMatches = CrmResults.Count == 0;
    }

    private static bool MatchesCrm(ClientListItemDto c, string term)
    {
        bool Has(string? field) => field?.Contains(term, StringComparison.OrdinalIgnoreCase) == true;

        if (Has(c.FirstName) || Has(c.LastName) || Has(c.CompanyName) || Has(c.TaxId) || Has(c.Email))
            return true;

        // Digits are compared apart from formatting: typing "123-45" matches a phone "+48 123 456
        // 789", since both reduce to digit strings containing "12345".
        var digits = new string(term.Where(char.IsDigit).ToArray());
        // Fewer than three digits would match too many numbers, so digit matching is skipped.
        if (digits.Length < 3)
            return false;

        return (c.PrimaryPhone is not null && new string(c.PrimaryPhone.Where(char.IsDigit).ToArray()).Contains(digits))
               || (c.TaxId is not null && new string(c.TaxId.Where(char.IsDigit).ToArray()).Contains(digits));
    }

    public async Task PickClientAsync(Guid clientId)
    {
        var result = await _crm.GetByIdAsync(clientId);
        // A failed load leaves the form as it was and shows the error.
        if (!result.IsSuccess || result.Data is not { } client)
        {
            SubmitError = result.ErrorMessage;
            return;
        }

        var name = string.IsNullOrWhiteSpace(client.LastName)
            ? client.FirstName
            : $"{client.FirstName} {client.LastName}";

        // A client with a company name or tax id is a business, otherwise a natural person
        var business = !string.IsNullOrWhiteSpace(client.CompanyName) || !string.IsNullOrWhiteSpace(client.TaxId);
        // The primary address is preferred; otherwise the first one, or none.
        var address = client.Addresses.FirstOrDefault(a => a.IsPrimary)
            ?? client.Addresses.FirstOrDefault();

        BuyerKind = business ? InvoiceBuyerKind.Business : InvoiceBuyerKind.Consumer;
        Name = business ? client.CompanyName ?? name : name;
        TaxId = client.TaxId ?? string.Empty;
        // With KSeF, a tax id that looks like a Polish NIP makes the country Poland whatever the
        // address says; otherwise the address country, or the home country when it has none.
        TaxIdCountry = UsesKsef && TaxIdRules.LooksLikePolishNip(client.TaxId) ? PolandCode
            : string.IsNullOrWhiteSpace(address?.CountryCode) ? HomeCountry : address.CountryCode.ToUpperInvariant();
        Address = address is null ? string.Empty
            : ClientPickerViewModel.FormatAddress(address).Replace(", ", "\n");
        Email = client.InvoiceEmail ?? client.Email ?? string.Empty;
        _clientSendsCopies = client.SendInvoiceCopies;
        // A previous explicit choice is dropped so the picked client's setting applies.
        SendCopyChoice = null;
        ClientId = client.Id;
        ClientName = name;
        CrmSearch = string.Empty;
        ClearCrmResults();
    }

    public void UnlinkClient()
    {
        ClientId = null;
        ClientName = null;
        _clientSendsCopies = null;
        // SendCopy falls back to _clientSendsCopies, which raises no change event, so the derived
        // value is notified here.
        OnPropertyChanged(nameof(SendCopy));
    }

    // ---------- Buyer ----------

    public IReadOnlyList<CountryOption> Countries => Formatting.Countries
        .All
        .Where(c => !string.IsNullOrEmpty(c.Code))
        .ToList();

    public bool IsBusiness => BuyerKind == InvoiceBuyerKind.Business;
    /// <summary>Polish business buyer: the NIP is checked against the Polish checksum.</summary>
    public bool IsPolishBuyer => IsBusiness && TaxIdCountry == PolandCode;
    public bool NameMissing => string.IsNullOrWhiteSpace(Name);
    public bool TaxIdMissing => IsBusiness && string.IsNullOrWhiteSpace(TaxId);
    public bool TaxIdInvalid => IsPolishBuyer && !string.IsNullOrWhiteSpace(TaxId) && !TaxIdRules.IsValidPolishNip(TaxId);
    public bool EmailInvalid => !EmailRules.IsValid(Email);
    /// <summary>EU business buyer: the VAT number can be checked in VIES besides its format.</summary>
    public bool IsEuBuyer => IsBusiness
        && EuVatRules.IsEuCountry(TaxIdCountry)
        // With the KSeF module Poland is domestic trade, not checked in VIES
        && (!IsPolishBuyer || !UsesKsef);
    public bool EuVatInvalid => IsEuBuyer && !string.IsNullOrWhiteSpace(TaxId) && !EuVatRules.IsValid(TaxId, TaxIdCountry);
    public bool CanCheckVies => IsEuBuyer && !string.IsNullOrWhiteSpace(TaxId) && !EuVatInvalid && !IsCheckingVies;

    /// <summary>
    /// A buyer box is filled in and submit is allowed only when everything is filled in and is in place.
    /// </summary>
    public bool IsBuyerValid => !NameMissing && !TaxIdMissing && !TaxIdInvalid && !EuVatInvalid
        && !EmailInvalid && !SaveToCrmNeedsEmail;

    /// <summary>
    /// Submit is available only with a valid buyer and while no invoice exists yet for the order
    /// (<see cref="ExistingInvoice"/>) — submitting again would be meaningless.
    /// </summary>
    public bool CanSubmit => CanIssue && !IsSubmitting && ExistingInvoice is null && !IsChecking && IsBuyerValid;

    /// <summary>
    /// Raises change notifications for all properties derived from the form fields.
    /// </summary>
    private void NotifyForm()
    {
        OnPropertyChanged(nameof(IsBusiness));
        OnPropertyChanged(nameof(IsPolishBuyer));
        OnPropertyChanged(nameof(NameMissing));
        OnPropertyChanged(nameof(TaxIdMissing));
        OnPropertyChanged(nameof(TaxIdInvalid));
        OnPropertyChanged(nameof(IsEuBuyer));
        OnPropertyChanged(nameof(EuVatInvalid));
        OnPropertyChanged(nameof(CanCheckVies));
        OnPropertyChanged(nameof(EmailInvalid));
        OnPropertyChanged(nameof(ShowSaveToCrm));
        OnPropertyChanged(nameof(SendCopy));
        OnPropertyChanged(nameof(ShowSendCopy));
        OnPropertyChanged(nameof(SaveToCrmNeedsEmail));
        OnPropertyChanged(nameof(IsBuyerValid));
        OnPropertyChanged(nameof(CanSubmit));
    }

    partial void OnIsCheckingChanged(bool value) => NotifyForm();

    partial void OnExistingInvoiceChanged(SalesDocumentSummaryDto? value) => NotifyForm();

    partial void OnBuyerKindChanged(InvoiceBuyerKind value) => NotifyForm();

    partial void OnNameChanged(string value) => NotifyForm();

    partial void OnTaxIdChanged(string value)
    {
        // A VIES result belongs to one number and country, so any change to either drops it.
        ClearVies();
        NotifyForm();
    }

    partial void OnTaxIdCountryChanged(string value)
    {
        ClearVies();
        NotifyForm();
    }

    partial void OnEmailChanged(string value) => NotifyForm();

    partial void OnSendCopyChoiceChanged(bool? value) => OnPropertyChanged(nameof(SendCopy));

    partial void OnIsSubmittingChanged(bool value) => NotifyForm();

    partial void OnCrmSearchChanged(string value) => FilterCrm();

    partial void OnClientIdChanged(Guid? value) => NotifyForm();

    partial void OnSaveToCrmChanged(bool value) => NotifyForm();

    partial void OnIsCheckingViesChanged(bool value) => OnPropertyChanged(nameof(CanCheckVies));

    partial void OnStageChanged(QuickInvoiceStage value)
    {
        // Leaving the form for any other stage drops the way back to the confirmation screen.
        if (value != QuickInvoiceStage.Form)
            CanGoBackToConfirm = false;
    }

    partial void OnFoundVatStatusChanged(TaxpayerVatStatus value) => OnPropertyChanged(nameof(FoundNotVatPayer));

    private void ClearCrmResults(bool dropLoaded = false)
    {
        if (dropLoaded)
            _crmAll = null;

        CrmResults = [];
        CrmNoMatches = false;
    }

    // ---------- State ----------

    public void StartStandalone()
    {
        ResetForm();
        OrderId = Guid.Empty;
        IsChecking = false;
    }

    public async Task StartAsync(Guid orderId, string? paragonNip = null)
    {
        ResetForm(paragonNip);
        OrderId = orderId;
        IsChecking = true;

        var result = await _invoices.GetAllAsync(new SalesDocumentListFilter(
            null,
            null,
            null,
            SalesDocumentKind.Invoice,
            orderId,
            1,
            1,
            false,
            null));

        // The query asks for one invoice for this order; any hit blocks submitting a second one.
        ExistingInvoice = result is { IsSuccess: true } && result.Data?.Items?.Count > 0
            ? result.Data.Items[0]
            : null;
        IsChecking = false;
    }

    /// <summary>Clears the fields of the form and the result of the last issue before the next call</summary>
    private void ResetForm(string? paragonNip = null)
    {
        // Every reset advances the session first, so async lookups, submits, waits and prints
        // started earlier see a mismatch and leave the new form alone.
        _session++;
        // Cancels any running KSeF poll, so a wait from the previous invoice cannot move Stage or
        // set Issued on the fresh form.
        StopWaiting();
        IsPrinting = false;
        IsLookingUp = false;

        // A new key per form session means the next invoice is not taken for a repeat of the
        // previous submit; within one session a retried submit reuses the key.
        _idempotencyKey = Guid.NewGuid();
        BuyerKind = InvoiceBuyerKind.Business;
        Name = string.Empty;
        // The NIP from the receipt, when given, prefills the tax id.
        TaxId = paragonNip ?? string.Empty;
        TaxIdCountry = HomeCountry;
        Address = string.Empty;
        Email = string.Empty;
        SubmitError = null;
        ExistingInvoice = null;
        ClientId = null;
        ClientName = null;
        SaveToCrm = false;
        // Forgets the client created in the previous session, so the next buyer is saved as a new
        // client.
        _createdClientId = null;
        _clientSendsCopies = null;
        SendCopyChoice = null;
        CrmSearch = string.Empty;
        // Drops the cached client list as well, so the next session loads fresh CRM data.
        ClearCrmResults(dropLoaded: true);
        ClearVies();

        Stage = QuickInvoiceStage.Form;
        CanGoBackToConfirm = false;
        _beforeEdit = null;
        IsQuick = false;
        FoundIn = null;
        FoundVatStatus = TaxpayerVatStatus.Unknown;
        LookupMessage = null;
        Issued = null;
        PrintError = null;
        Preview = null;
    }

    // ---------- VIES ----------

    public async Task CheckViesAsync()
    {
        if (!CanCheckVies)
            return;

        var session = _session;
        IsCheckingVies = true;
        ViesError = null;
        try
        {
            var result = await _invoices.CheckViesAsync(TaxIdCountry, TaxId);
            // The window was reset or restarted meanwhile: this result no longer applies
            if (session != _session)
                return;
            // A failed check leaves any earlier Vies result cleared and shows only the error.
            if (result is not { IsSuccess: true, Data: { } vies })
            {
                ViesError = result?.ErrorMessage;
                return;
            }

            // The VIES name and address fill only empty fields
            if (vies.Status == ViesStatus.Valid)
            {
                if (string.IsNullOrWhiteSpace(Name) && vies.Name is not null)
                    Name = vies.Name;
                if (string.IsNullOrWhiteSpace(Address) && vies.Address is not null)
                    Address = vies.Address;
            }

            // Assigned after the name and address, whose change handlers do not clear VIES, so the
            // result stays.
            Vies = vies;
        }
        finally
        {
            IsCheckingVies = false;
        }
    }

    private void ClearVies()
    {
        Vies = null;
        ViesError = null;
    }

    // ---------- Quick stage: ask for NIP → confirm → issue, print and wait ----------

    public async Task StartQuickAsync(Guid orderId, string paragonNip)
    {
        await StartAsync(orderId, paragonNip);

        // Without a printer the cashier fills in the buyer manually, as before.
        IsQuick = CanPrintSlip;
        // The quick lookup runs only with a printer, no existing invoice, the KSeF module on and a
        // NIP that passes the Polish checksum; otherwise the cashier stays on the manual form.
        if (!IsQuick || ExistingInvoice is not null || !UsesKsef || !TaxIdRules.IsValidPolishNip(paragonNip))
            return;

        var session = _session;
        var nip = TaxIdRules.NormalizeNip(paragonNip);

        // CRM is asked first — it is faster and more reliable than the external registry.
        IsLookingUp = true;
        try
        {
            // The session is checked after the CRM call as well, so a reset during the lookup does
            // not fill the new form with this client.
            if (await CrmClientWithNipAsync(nip) is { } client && session == _session)
            {
                await PickClientAsync(client);
                // PickClientAsync awaits again, so the session is checked once more before the
                // stage is changed.
                if (session != _session)
                    return;
                // A linked client with a name goes straight to confirmation; otherwise the registry is asked.
                if (ClientId is not null && !NameMissing)
                {
                    ConfirmIfValid();
                    return;
                }

                // A linked client without a usable name is unlinked, so the registry data below do
                // not end up on an invoice tied to that client.
                UnlinkClient();
            }

            var result = await _invoices.LookupTaxpayerAsync(nip);
            // The window was reset or restarted meanwhile: this result no longer applies
            if (session != _session)
                return;

            if (result is not { IsSuccess: true, Data: { } found })
            {
                LookupMessage = result?.ErrorMessage;
                return;
            }
            // Registry data fill the form; the cashier can still correct them.
            if (found.Status == TaxpayerLookupStatus.Found && found.Name is not null)
            {
                Name = found.Name;
                // The registry address replaces the form's, but the e-mail is filled only when
                // empty.
                Address = found.Address ?? string.Empty;
                if (string.IsNullOrWhiteSpace(Email) && found.Email is not null)
                    Email = found.Email;
                FoundIn = found.Source;
                FoundVatStatus = found.VatStatus;
                ConfirmIfValid();
            }
            else
            {
                LookupMessage = found.Message;
            }
        }
        finally
        {
            // A newer session owns the flag.
            if (session == _session)
                IsLookingUp = false;
        }
    }

    /// <summary>
    /// Confirmation is shown only when the filled form already passes all checks; otherwise the
    /// cashier lands on the form to fix it.
    /// </summary>
    private void ConfirmIfValid() => Stage = IsBuyerValid
        ? QuickInvoiceStage.Confirm
        : QuickInvoiceStage.Form;

    /// <summary>Client with exactly this NIP — a Polish number can be written in different formats.</summary>
    private async Task<Guid?> CrmClientWithNipAsync(string nip)
    {
        if (!CanUseCrm)
            return null;

        var result = await _crm.GetAllAsync(nip);
        if (!result.IsSuccess || result.Data is null)
            return null;

        // Only clients whose tax id passes the checksum and normalizes to the same NIP count, so a
        // search hit that only contains the digits is not taken; the first such client wins.
        return result.Data.FirstOrDefault(c =>
                TaxIdRules.IsValidPolishNip(c.TaxId) && TaxIdRules.NormalizeNip(c.TaxId) == nip)
            ?.Id;
    }

    // ---------- Transitions of the confirmation window ----------

    public void EditDetails()
    {
        _beforeEdit = new BuyerSnapshot(
            BuyerKind,
            Name,
            TaxId,
            TaxIdCountry,
            Address,
            Email,
            ClientId,
            ClientName,
            _clientSendsCopies,
            SendCopyChoice,
            FoundIn,
            FoundVatStatus);
        Stage = QuickInvoiceStage.Form;
        CanGoBackToConfirm = true;
    }

    public void BackToConfirm()
    {
        // Works only once per «edit», and only while still on the form that edit opened; any stage
        // change clears CanGoBackToConfirm.
        if (!CanGoBackToConfirm || _beforeEdit is not { } before)
            return;

        BuyerKind = before.Kind;
        Name = before.Name;
        TaxId = before.TaxId;
        TaxIdCountry = before.Country;
        Address = before.Address;
        Email = before.Email;
        ClientId = before.ClientId;
        ClientName = before.ClientName;
        _clientSendsCopies = before.ClientSendsCopies;
        SendCopyChoice = before.SendCopyChoice;
        FoundIn = before.FoundIn;
        FoundVatStatus = before.FoundVatStatus;
        SubmitError = null;
        CrmSearch = string.Empty;
        ClearCrmResults();
        _beforeEdit = null;
        CanGoBackToConfirm = false;
        // _clientSendsCopies is a plain field with no notification, so SendCopy has to be raised
        // by hand after restoring it.
        OnPropertyChanged(nameof(SendCopy));
        Stage = QuickInvoiceStage.Confirm;
    }

    public async Task<bool> IssueAndPrintAsync(CancellationToken ct = default)
    {
        // Captures the session before submitting; if a reset or restart bumps _session while the
        // submit is running, the result is dropped and nothing is waited for or printed.
        var session = _session;

        // If the window was reset while the invoice was being issued, the wait and print are skipped.
        if (await SubmitAsync() is not { IsSuccess: true, Data: { } invoice } || session != _session)
            return false;

        Issued = invoice;
        // Disposes any earlier wait before it is replaced, so only one poll runs at a time.
        StopWaiting();
        // Linked to the caller's token so that either StopWaiting or the caller can cancel the
        // poll.
        _wait = CancellationTokenSource.CreateLinkedTokenSource(ct);
        await WaitAndPrintAsync(invoice, session, _wait.Token);
        return true;
    }

    /// <summary>Stops waiting for the KSeF status (cancels the running poll).</summary>
    public void StopWaiting()
    {
        _wait?.Cancel();
        _wait?.Dispose();
        _wait = null;
    }

    /// <summary>
    /// Polls the invoice until <see cref="InvoicePrinter.IsPrintable"/> allows printing, then
    /// loads the preview and prints; gives up after <see cref="KsefWait"/>.
    /// </summary>
    private async Task WaitAndPrintAsync(SalesDocumentDto invoice, int session, CancellationToken ct)
    {
        bool Abandoned() => session != _session || ct.IsCancellationRequested;

        Stage = QuickInvoiceStage.Waiting;
        // Deadline on the wall clock: with the default 60 s wait and 2 s poll, about 30 status
        // reads happen before the stage turns Late.
        var until = DateTime.UtcNow + KsefWait;
        while (!InvoicePrinter.IsPrintable(invoice.IsLocal, invoice.Ksef?.State))
        {
            // A rejected or failed KSeF submission ends the wait at once; no further polling would
            // make it printable.
            if (invoice.Ksef?.State is KsefSubmissionState.Rejected or KsefSubmissionState.OnHold)
            {
                Stage = QuickInvoiceStage.Problem;
                return;
            }

            if (DateTime.UtcNow >= until)
            {
                Stage = QuickInvoiceStage.Late;
                return;
            }

            try
            {
                // Cancellation is swallowed here and handled by the Abandoned check below, so that
                // a stopped wait ends in the Late stage rather than an exception.
                await Task.Delay(KsefPoll, ct);
            }
            catch (OperationCanceledException)
            {
            }

            if (Abandoned())
            {
                // Only the current session may set the stage; a stale wait leaves the newer form
                // alone.
                if (session == _session)
                    Stage = QuickInvoiceStage.Late;
                return;
            }

            var poll = await _invoices.GetByIdAsync(invoice.Id);
            // Checked again after the read, since the session may change during the network call.
            if (Abandoned())
            {
                if (session == _session)
                    Stage = QuickInvoiceStage.Late;
                return;
            }

            // A failed poll keeps the last known invoice and tries again on the next pass until
            // the deadline.
            if (poll is { IsSuccess: true, Data: { } again })
            {
                invoice = again;
                Issued = again;
            }
        }

        await LoadPreviewAsync(invoice.Id, session);
        await PrintIssuedAsync(session);
    }

    private async Task LoadPreviewAsync(Guid invoiceId, int session)
    {
        try
        {
            var result = await _invoices.GetPrintoutAsync(invoiceId);
            // The preview is kept only for the session it was requested in.
            if (session == _session && result is { IsSuccess: true, Data: { } data })
                Preview = data;
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // Preview is optional: print regardless.
        }
    }

    /// <summary>Prints the issued invoice again, e.g. after an error.</summary>
    public Task PrintIssuedAsync() => PrintIssuedAsync(_session);

    private async Task PrintIssuedAsync(int session)
    {
        // Does nothing without an issued invoice or while a print is already running, so repeated
        // taps do not print twice.
        if (Issued is not { } invoice || IsPrinting)
            return;

        if (_printer is null)
        {
            Stage = QuickInvoiceStage.Late;
            return;
        }

        IsPrinting = true;
        PrintError = null;
        string? error;
        try
        {
            // A standalone invoice has an empty OrderId, which is sent as no order.
            var result = await _printer.PrintAsync(invoice.Id, OrderId == Guid.Empty ? null : OrderId);
            // A failed print without a message becomes an empty string, so PrintError is still
            // non-null and marks the failure.
            error = result.IsSuccess ? null : result.ErrorMessage ?? string.Empty;
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            error = ex.Message;
        }
        finally
        {
            // Cleared whatever the session, so the flag never stays set after a reset.
            IsPrinting = false;
        }

        // The result is dropped if the window was reset during printing.
        if (session != _session)
            return;

        PrintError = error;
        Stage = QuickInvoiceStage.Printed;
    }

    // ---------- Submit ----------

    /// <summary>
    /// Idempotency key of one document: after a network failure, a repeated submit with this
    /// key must return the same document and not issue a duplicate.
    /// </summary>
    public Guid IdempotencyKey => _idempotencyKey;

    public async Task<ApiResult<SalesDocumentDto>?> SubmitAsync()
    {
        if (!CanSubmit)
            return null;

        IsSubmitting = true;
        SubmitError = null;

        // Saving to CRM may fail; then SubmitError is already set and no invoice is issued.
        var buyer = await BuildBuyerAsync();
        if (buyer is null)
        {
            IsSubmitting = false;
            return null;
        }

        var result = await _invoices.IssueFromOrdersAsync(new IssueInvoiceFromOrdersRequest(
            new[] { OrderId },
            buyer,
            _idempotencyKey));

        // The flag is cleared before the error is set, so CanSubmit is recomputed for the retry.
        IsSubmitting = false;
        if (!result.IsSuccess)
            SubmitError = result.ErrorMessage;

        return result;
    }

    /// <summary>
    /// Assembles the buyer from the form fields. When requested, saves the buyer to CRM first
    /// and links the invoice to the new client.
    /// </summary>
    public async Task<InvoiceBuyerDto?> BuildBuyerAsync()
    {
        var clientId = ClientId;
        // Only an unlinked buyer can be saved; a buyer picked from CRM keeps its ClientId.
        if (ShowSaveToCrm && SaveToCrm)
        {
            clientId = await SaveBuyerToCrmAsync();
            if (clientId is null)
                return null;
        }

        return new InvoiceBuyerDto(
            BuyerKind,
            Name.Trim(),
            IsBusiness ? TaxId.Trim() : null,
            IsBusiness ? TaxIdCountry : null,
            string.IsNullOrWhiteSpace(Address) ? null : Address.Trim(),
            IsBusiness ? TaxIdCountry : null,
            EmailRules.Normalize(Email),
            clientId,
            // explicit choice of the user overrides the recipient's default
            SendCopy);
    }

    /// <summary>
    /// Creates the buyer as a CRM client from the form fields, so later invoices for it
    /// can be filled in from CRM.
    /// </summary>
    private async Task<Guid?> SaveBuyerToCrmAsync()
    {
        // A retried submit after a failed issue reuses the client created by the first attempt
        // rather than creating a second CRM client.
        if (_createdClientId is { } existing)
            return existing;

        var name = Name.Trim();
        string? lastName = null;
        var firstName = name;
        if (!IsBusiness)
        {
            // A natural person's name is split at the last space into first and last name
            var split = name.LastIndexOf(' ');
            if (split > 0)
            {
                firstName = name[..split].Trim();
                lastName = name[(split + 1)..].Trim();
            }
        }

        // Business addresses are parsed for the buyer's tax country, a person's for the home
        // country; an unparsable address is left out.
        var address = BuyerAddressParser.TryParse(Address, IsBusiness ? TaxIdCountry : HomeCountry);
        var request = new CreateClientRequest(
            FirstName: firstName,
            LastName: lastName,
            Email: EmailRules.Normalize(Email),
            Phones: null,
            Addresses: address is null ? null : new[] { address },
            TagIds: null,
            CompanyName: IsBusiness ? name : null,
            TaxId: IsBusiness ? TaxId.Trim() : null,
            SendInvoiceCopies: SendCopyChoice,
            Notes: null);

        var result = await _crm.CreateAsync(request);
        if (!result.IsSuccess || result.Data is null)
        {
            SubmitError = result.ErrorMessage;
            return null;
        }

        _createdClientId = result.Data.Id;
        return result.Data.Id;
    }

    /// <summary>
    /// Buyer fields saved before «edit», restored by <see cref="BackToConfirm"/>.
    /// </summary>
    private sealed record BuyerSnapshot(InvoiceBuyerKind Kind, string Name, string TaxId, string Country,
        string Address, string Email, Guid? ClientId, string? ClientName, bool? ClientSendsCopies,
        bool? SendCopyChoice, TaxpayerLookupSource? FoundIn, TaxpayerVatStatus FoundVatStatus);
}
