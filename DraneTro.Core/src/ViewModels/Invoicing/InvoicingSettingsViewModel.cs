using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Billing;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Common;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;
using System.Text;

namespace DraneTro.Core.ViewModels.Invoicing;

/// <summary>
/// KSeF integration and invoice number series of the current environment — one at a time, like
/// the organization settings: test and production never mix.
/// </summary>
public partial class InvoicingSettingsViewModel : ObservableObject
{
    /// <summary>Token of the number placeholder; a format without it would issue the same number always.</summary>
    public const string SequenceToken = "{seq";
    /// <summary>
    /// Default series when none is saved: a number, then month and year.
    /// </summary>
    public const string DefaultInvoiceFormat = "FV/{seq}/{mm}/{yyyy}";
    public const string DefaultCorrectionFormat = "KOR/{seq}/{mm}/{yyyy}";
    /// <summary>Currency the company must keep for KSeF invoicing.</summary>
    public const string InvoiceCurrency = "PLN";

    /// <summary>
    /// Key of the organization-scope setting that stores the chosen environment by its enum name.
    /// </summary>
    private const string EnvironmentSettingKey = "invoicing.environment";

    private readonly SalesInvoiceService _invoices;
    private readonly SettingsService _settings;
    private readonly OrganizationService _organizations;
    private readonly IProfileService _profile;
    private readonly ModuleService _modules;

    public InvoicingSettingsViewModel(
        SalesInvoiceService invoices, SettingsService settings,
        OrganizationService organizations, IProfileService profile, ModuleService modules)
    {
        _invoices = invoices;
        _settings = settings;
        _organizations = organizations;
        _profile = profile;
        _modules = modules;
    }

    [ObservableProperty]
    private string? _error;
    [ObservableProperty]
    private string? _actionError;
    [ObservableProperty]
    private bool _isLoading = true;
    [ObservableProperty]
    private bool _isSaving;
    // Default filled in at load.
    [ObservableProperty]
    private InvoiceEnvironment _environment = InvoiceEnvironment.Test;
    [ObservableProperty]
    private KsefConnectionTestDto? _lastTest;
    private OrganizationDto? _organization;

    /// <summary>
    /// Read live from the profile; the screen raises no change when it turns.
    /// </summary>
    public bool IsLoggedIn => _profile.IsLoggedIn;
    /// <summary>Invoicing switched on on the Modules tab.</summary>
    public bool IsModuleOn => _modules.IsInvoicingEnabled;
    public bool CanManage => _profile.HasPermission(Permission.ManageInvoices);

    /// <summary>
    /// KSeF only serves the Polish taxpayers' registry. Country from the organization when it has
    /// loaded, otherwise from the paired server's modules (the moment invoicing appears is also
    /// before the organization call has come back).
    /// </summary>
    public bool UsesKsef => KsefScope.AppliesTo(_organization?.CountryCode ?? _modules.CountryCode);

    /// <summary>The token saved for the chosen environment, if any — the screen holds one at a time.</summary>
    public KsefCredentialDto? Credential =>
        _credentials.FirstOrDefault(c => c.Environment == Environment);

    /// <summary>Save-token form: manager, a value, and no blanks — a token never ends in one, and one copied whole from the portal never has one.</summary>
    public bool CanSaveToken => CanManage && !IsSaving
        && !string.IsNullOrWhiteSpace(TokenInput)
        && !TokenInput.Trim().Any(char.IsWhiteSpace);
    /// <summary>Facts missing from the company data: gaps in one job must not hide the rest.</summary>
    public IReadOnlyList<OrganizationGap> OrganizationGaps
    {
        get
        {
            var missing = new List<OrganizationGap>();
            // All checks run, so every gap is listed at once; a missing organization shows as
            // every gap.
            if (string.IsNullOrWhiteSpace(_organization?.Name)) missing.Add(OrganizationGap.Name);
            if (UsesKsef)
            {
                // For KSeF the NIP must pass the Polish rules, not just be present.
                if (!TaxIdRules.IsValidPolishNip(_organization?.Nip)) missing.Add(OrganizationGap.Nip);
            }
            else if (string.IsNullOrWhiteSpace(_organization?.Nip)) missing.Add(OrganizationGap.TaxId);
            if (string.IsNullOrWhiteSpace(_organization?.Address)) missing.Add(OrganizationGap.Address);
            // Currency only matters for KSeF; elsewhere any currency is accepted.
            if (UsesKsef
                && !string.Equals(_organization?.Currency, InvoiceCurrency, StringComparison.OrdinalIgnoreCase))
                missing.Add(OrganizationGap.Currency);
            return missing;
        }
    }

    /// <summary>The setup steps in the order they must be done; the first gap is "what now". Country and currency ride on the company.</summary>
    public IReadOnlyList<SetupStepState> SetupSteps =>
        new[]
        {
            new SetupStepState(InvoicingSetupStep.Organization, OrganizationGaps.Count == 0),
            new SetupStepState(InvoicingSetupStep.NumberSeries,
                InvoiceSeries.Current is not null && CorrectionSeries.Current is not null),
        }.Concat(UsesKsef
            ? new[] { new SetupStepState(InvoicingSetupStep.KsefCredential, Credential is not null) }
            : Array.Empty<SetupStepState>()).ToList();

    public bool IsSetupComplete => SetupSteps.All(s => s.IsDone);

    /// <summary>KSeF site of the chosen environment — a token and a certificate are written in the taxpayer application's pages of the SAME site.</summary>
    public string TaxpayerAppUrl => Environment switch
    {
        InvoiceEnvironment.Production => "https://ap.ksef.mf.gov.pl",
        InvoiceEnvironment.Demo => "https://ap-demo.ksef.mf.gov.pl",
        _ => "https://ap-test.ksef.mf.gov.pl",
    };

    /// <summary>
    /// The setup values are computed on read and have no setter to raise changes, so each change
    /// they rest on must call this.
    /// </summary>
    private void NotifySetup()
    {
        OnPropertyChanged(nameof(OrganizationGaps));
        OnPropertyChanged(nameof(SetupSteps));
        OnPropertyChanged(nameof(IsSetupComplete));
        // The URL follows the environment, which is why it rides with setup changes.
        OnPropertyChanged(nameof(TaxpayerAppUrl));
    }

    /// <summary>End of token validity: 30 calendar days from issuing — a day off and the login falls flat.</summary>
    public static DateOnly TokensEnd => KsefCredentialExpiry.TokensEnd;

    /// <summary>The certificate is one PKCS#12 package when the file says so; otherwise the pair goes in.</summary>
    public bool CertificateIsPkcs12 =>
        CertificateFileName is { } name && Pkcs12Extensions.Any(e => name.EndsWith(e, StringComparison.OrdinalIgnoreCase));

    /// <summary>Save-certificate form: manager, a PEM certificate, plus a key unless it is a packaged certificate.</summary>
    public bool CanSaveCertificate => CanManage && !IsSaving
        && _certificateContent is not null
        && (CertificateIsPkcs12 || _keyContent is not null);

    /// <summary>
    /// A test certificate of one's own manufacture is served only by the test environment; the
    /// demo one is issued once to the applicant (ksef-docs CERTYFIKATY_I_SRODOWISKA.md).
    /// </summary>
    public bool CanCreateTestCertificate => OffersTestCertificate && !IsSaving;

    /// <summary>Whether the chosen environment is the one the server can create a test certificate for.</summary>
    public bool OffersTestCertificate => CanManage && Environment == InvoiceEnvironment.Test;

    /// <summary>Link to the CIRFMF page of pairs of academic test certificates.</summary>
    public const string TestCertificateGuideUrl =
        "https://github.com/CIRFMF/ksef-docs/blob/main/auth/testowe-certyfikaty-i-podpisy-xades.md";

    // Fixed series kinds: the two forms edit a known one each.
    public SeriesForm InvoiceSeries { get; } = new() { Kind = SalesDocumentKind.Invoice };
    public SeriesForm CorrectionSeries { get; } = new() { Kind = SalesDocumentKind.Correction };

    private List<NumberSeriesDto> _allSeries = new();
    private List<KsefCredentialDto> _credentials = new();

    // Certificate content already read and encoded into base64 — what the server expects.
    // A packaged single-file upload — the ceiling is absurd for a certificate, yet real.
    public const int MaxCertificateFileBytes = 64 * 1024;

    /// <summary>
    /// Each edit raises CanSaveToken; leading and trailing blanks are dropped on save, inner ones
    /// block it.
    /// </summary>
    [ObservableProperty]
    private string _tokenInput = string.Empty;
    // The password is typed here; the content is only accepted when it can be read into an upload.
    [ObservableProperty]
    private string? _certificateFileName;
    [ObservableProperty]
    private string? _keyFileName;
    [ObservableProperty]
    private string _certificatePassword = string.Empty;
    private string? _certificateContent;
    private string? _keyContent;

    // Endings a packaged certificate carries — the file then holds both.
    private static readonly string[] Pkcs12Extensions = [".pfx", ".p12"];

    /// <summary>
    /// Accepts a picked file into the upload, in the same base64 the server expects. Whether the
    /// bytes hold a certificate and a key is for the server (wrong content, wrong password): the
    /// rejection lands below the form, where the answer is given.
    /// </summary>
    public void SetCertificateFile(string fileName, byte[] content)
    {
        // Content is replaced on each pick; the name set after it raises the checks of
        // CanSaveCertificate.
        _certificateContent = AsUpload(content);
        CertificateFileName = fileName;
    }

    public void SetKeyFile(string fileName, byte[] content)
    {
        _keyContent = AsUpload(content);
        KeyFileName = fileName;
    }

    private static string AsUpload(byte[] content)
    {
        // PEM in a UTF-8 file goes whole; a file starting some other way is taken for DER and
        // carried in its base64 — PKCS#12 is the usual packaging.
        var text = Encoding.UTF8.GetString(content).TrimStart('\uFEFF');
        // A UTF-8 BOM is stripped first so a PEM file saved with one is still sent as text. Binary
        // content that happens to hold the marker would go as text.
        return text.Contains("-----BEGIN", StringComparison.Ordinal)
            ? text
            : Convert.ToBase64String(content);
    }

    private void ClearCertificateForm()
    {
        _certificateContent = null;
        _keyContent = null;
        CertificatePassword = string.Empty;
        CertificateFileName = null;
        KeyFileName = null;
    }

    /// <summary>Loads the organization settings, the series of all configured environments, and the saved KSeF credentials.</summary>
    public async Task LoadAsync()
    {
        IsLoading = true;
        Error = null;
        var settingsTask = _settings.GetOrganizationAsync();
        var seriesTask = _invoices.GetSeriesAsync();
        var credentialsTask = _invoices.GetCredentialsAsync();
        var organizationTask = _organizations.GetMeAsync();
        // The four loads run together; only a failed series load stops the screen, while a failed
        // settings or credentials load falls back to no saved environment and no credentials.
        await Task.WhenAll(settingsTask, seriesTask, credentialsTask, organizationTask);

        // The organization is set before the environment is picked, because UsesKsef reads its
        // country; until it loads, the modules' country stands in.
        _organization = (await organizationTask).Data;

        // Without the series the forms cannot be filled, so the screen shows the error and stops;
        // the environment and credentials stay as they were.
        if (!seriesTask.Result.IsSuccess)
        {
            Error = seriesTask.Result.ErrorMessage;
            IsLoading = false;
            return;
        }

        // The environment is an organization-scope setting.
        var environment = settingsTask.Result.Data?
            .FirstOrDefault(s => s.Key == EnvironmentSettingKey)?.Value;

        // A successful result with no data counts as empty lists, so the forms fall back to the
        // default formats and the setup shows no credential.
        _allSeries = seriesTask.Result.Data ?? new List<NumberSeriesDto>();
        _credentials = credentialsTask.Result.Data ?? new List<KsefCredentialDto>();

        // No KSeF where the law has none: foreign jobs are only the country's own registers.
        Environment = !UsesKsef ? InvoiceEnvironment.Production
            : Enum.TryParse<InvoiceEnvironment>(environment, true, out var parsed)
            && Enum.IsDefined(parsed) ? parsed : InvoiceEnvironment.Test;
        // UsesKsef depends on the organization just loaded and has no setter of its own to raise
        // this.
        OnPropertyChanged(nameof(UsesKsef));

        FillSeriesForms();
        NotifyCredential();
        IsLoading = false;
    }

    /// <summary>Fills both forms with the current environment's configured formats and counters.</summary>
    private void FillSeriesForms()
    {
        // The form's kind picks the series; with none configured the default format, no reset and
        // a start of 1 are offered.
        void Fill(SeriesForm form, string defaultFormat)
        {
            var current = _allSeries.FirstOrDefault(s => s.Environment == Environment && s.Kind == form.Kind);
            form.Current = current;
            form.Format = current?.Format ?? defaultFormat;
            form.ResetPolicy = current?.ResetPolicy ?? NumberResetPolicy.Never;
            // The form starts at the counter's next value, so saving unchanged keeps numbering
            // where it was.
            form.StartValue = current?.NextValue ?? 1L;
        }

        Fill(InvoiceSeries, DefaultInvoiceFormat);
        Fill(CorrectionSeries, DefaultCorrectionFormat);
        // Setup status depends on the series now present.
        NotifySetup();
    }

    /// <summary>
    /// Sets the invoicing environment of the organization (an organization-scope setting).
    /// Returns true on success; on failure <see cref="ActionError"/> carries the message.
    /// </summary>
    public async Task<bool> SetEnvironmentAsync(InvoiceEnvironment environment)
    {
        // Outside KSeF the environment is fixed to Production at load and cannot be changed.
        if (!CanManage || !UsesKsef) return false;
        IsSaving = true;
        ActionError = null;
        var result = await _settings.UpsertOrganizationSettingAsync(
            new UpsertSettingRequest(EnvironmentSettingKey, environment.ToString()));
        IsSaving = false;

        if (!result.IsSuccess)
        {
            ActionError = result.ErrorMessage;
            return false;
        }

        // Set only after the server accepts it; the change handler then refills the forms for the
        // new environment.
        Environment = environment;
        return true;
    }

    /// <summary>Saves the form's kind and environment, refreshing it and the other form from the result.</summary>
    public async Task<bool> SaveSeriesAsync(SeriesForm form)
    {
        // A start below 1 is refused here; the format check lives in the form.
        if (!CanManage || form.FormatInvalid || form.StartValue < 1) return false; // ResetPolicy is a picker and always has a value
        IsSaving = true;
        ActionError = null;
        var result = await _invoices.SetSeriesAsync(new SetNumberSeriesRequest(
            Environment, form.Kind, form.Format.Trim(), form.ResetPolicy, form.StartValue));
        IsSaving = false;

        // A success without data is treated as a failure, because there is nothing to put in place
        // of the old entry.
        if (!result.IsSuccess || result.Data is null)
        {
            ActionError = result.ErrorMessage;
            return false;
        }

        // Replace the environment+kind entry with the server's result, refresh both forms.
        _allSeries = _allSeries
            .Where(s => s.Environment != Environment || s.Kind != form.Kind)
            .Append(result.Data)
            .ToList();
        FillSeriesForms();
        return true;
    }

    /// <summary>
    /// Saves the access token of the chosen environment, replacing the one before it (the server
    /// re-encrypts it). Returns true on success; on failure <see cref="ActionError"/> carries the message.
    /// </summary>
    public async Task<bool> SaveTokenAsync()
    {
        if (!CanSaveToken) return false;

        IsSaving = true;
        ActionError = null;
        var result = await _invoices.SaveCredentialAsync(new SaveKsefCredentialRequest(Environment, TokenInput.Trim()));
        IsSaving = false;

        if (!result.IsSuccess || result.Data is null)
        {
            ActionError = result.ErrorMessage;
            return false;
        }

        // Keep only the chosen environment's (replaced) token on the screen.
        TokenInput = string.Empty;
        // At most one credential per environment is kept, so Credential's FirstOrDefault finds the
        // new one; the old test result no longer applies to it.
        _credentials = _credentials.Where(c => c.Environment != Environment).Append(result.Data).ToList();
        LastTest = null;
        NotifyCredential();
        return true;
    }

    /// <summary>
    /// Saves the qualified certificate of the chosen environment, replacing the one before it.
    /// The server proves the key opens the certificate: a wrong pair or password never lands.
    /// </summary>
    public async Task<bool> SaveCertificateAsync()
    {
        if (!CanSaveCertificate) return false;

        IsSaving = true;
        ActionError = null;
        // A packaged certificate carries its key, so the key is only sent for a pair; an empty
        // password goes as null.
        var result = await _invoices.SaveCertificateAsync(new SaveKsefCertificateRequest(
            Environment, _certificateContent!, CertificateIsPkcs12 ? null : _keyContent,
            string.IsNullOrEmpty(CertificatePassword) ? null : CertificatePassword));
        IsSaving = false;
        // The password is cleared whether the save succeeds or fails, so it is never kept after an
        // attempt.
        CertificatePassword = string.Empty;

        if (!result.IsSuccess || result.Data is null)
        {
            ActionError = result.ErrorMessage;
            return false;
        }

        // The form is cleared only on success, so a rejected upload can be corrected and sent
        // again without picking the files anew.
        ClearCertificateForm();

        _credentials = _credentials.Where(c => c.Environment != Environment).Append(result.Data).ToList();
        LastTest = null;
        NotifyCredential();
        return true;
    }

    /// <summary>
    /// Creates a test certificate of one's own manufacture and saves the pair it comes in —
    /// the academic certificate is served only by the test environment. The connection test
    /// is then run right after saving.
    /// </summary>
    public async Task<bool> CreateTestCertificateAsync()
    {
        if (!CanCreateTestCertificate) return false;

        IsSaving = true;
        ActionError = null;
        var result = await _invoices.CreateTestCertificateAsync();
        IsSaving = false;

        if (!result.IsSuccess || result.Data is null)
        {
            ActionError = result.ErrorMessage;
            return false;
        }

        // The created certificate always belongs to the test environment, whatever is chosen,
        // which CanCreateTestCertificate already limits to Test.
        _credentials = _credentials.Where(c => c.Environment != InvoiceEnvironment.Test).Append(result.Data).ToList();
        LastTest = null;
        NotifyCredential();
        // Its result lands in LastTest or ActionError; the save is reported as true either way.
        await TestConnectionAsync();
        return true;
    }

    /// <summary>Deletes the access token of the chosen environment. Returns true on success.</summary>
    public async Task<bool> DeleteTokenAsync()
    {
        if (!CanManage || Credential is null) return false;

        IsSaving = true;
        ActionError = null;
        var result = await _invoices.DeleteCredentialAsync(Environment);
        IsSaving = false;

        if (!result.IsSuccess)
        {
            ActionError = result.ErrorMessage;
            return false;
        }

        // Only the chosen environment's entry is dropped; credentials of the other environments
        // stay.
        _credentials = _credentials.Where(c => c.Environment != Environment).ToList();
        LastTest = null;
        NotifyCredential();
        return true;
    }

    /// <summary>
    /// Runs the server's connection test for the chosen environment (authentication, no data read)
    /// and keeps the result. On a successful test the credential's verified date is updated.
    /// </summary>
    public async Task TestConnectionAsync()
    {
        if (!CanManage || Credential is null) return;

        IsSaving = true;
        ActionError = null;
        var result = await _invoices.TestConnectionAsync(Environment);
        IsSaving = false;

        if (!result.IsSuccess || result.Data is null)
        {
            ActionError = result.ErrorMessage;
            return;
        }

        LastTest = result.Data;
        // Credential is read again after the await, since the environment may have changed
        // meanwhile; the record copy only changes VerifiedAt.
        if (result.Data.Success && Credential is { } c)
        {
            _credentials = _credentials
                .Where(x => x.Environment != Environment)
                .Append(c with { VerifiedAt = result.Data.TestedAt })
                .ToList();
            // The list is replaced, so the binding to Credential must be told by hand.
            OnPropertyChanged(nameof(Credential));
        }
    }

    /// <summary>
    /// The save checks all refuse while a call runs, so each start and end must refresh them.
    /// </summary>
    partial void OnIsSavingChanged(bool value)
    {
        OnPropertyChanged(nameof(CanSaveToken));
        OnPropertyChanged(nameof(CanSaveCertificate));
        OnPropertyChanged(nameof(CanCreateTestCertificate));
    }

    /// <summary>
    /// Switching environment swaps everything shown per environment: both series forms, the
    /// credential and its warnings, and the test certificate offer; an old test result belongs to
    /// the other environment.
    /// </summary>
    partial void OnEnvironmentChanged(InvoiceEnvironment value)
    {
        FillSeriesForms();
        LastTest = null;
        NotifyCredential();
        OnPropertyChanged(nameof(OffersTestCertificate));
        OnPropertyChanged(nameof(CanCreateTestCertificate));
    }

    private void NotifyCredential()
    {
        OnPropertyChanged(nameof(Credential));
        OnPropertyChanged(nameof(TokenNeedsReplacing));
        OnPropertyChanged(nameof(CertificateExpiresSoon));
        NotifySetup();
    }

    partial void OnTokenInputChanged(string value)
    {
        OnPropertyChanged(nameof(CanSaveToken));
    }

    /// <summary>
    /// The file's ending decides whether a key file is needed, so both checks follow the name.
    /// </summary>
    partial void OnCertificateFileNameChanged(string? value)
    {
        OnPropertyChanged(nameof(CertificateIsPkcs12));
        OnPropertyChanged(nameof(CanSaveCertificate));
    }

    partial void OnKeyFileNameChanged(string? value)
    {
        OnPropertyChanged(nameof(CanSaveCertificate));
    }

    /// <summary>An access token is one per environment and expires 30 days from issuing; it is replaced with a new one, there is nothing to renew in place.</summary>
    public bool TokenNeedsReplacing => Credential?.Kind == KsefCredentialKind.Token;

    /// <summary>The renewal signal a certificate earns below 30 days — the portal, or a packaged file carried unchanged, carries it out.</summary>
    public bool CertificateExpiresSoon =>
        Credential is { } c && c.Kind == KsefCredentialKind.Certificate
        && KsefCredentialExpiry.ExpiresSoon(c.Kind, c.ValidUntil, DateTime.UtcNow);
}
