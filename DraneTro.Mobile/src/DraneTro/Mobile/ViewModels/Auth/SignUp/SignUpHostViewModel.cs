using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net.Http;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using DraneTro.Core;
using DraneTro.Core.Formatting;
using DraneTro.Core.Services.Auth;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.ViewModels;
using DraneTro.Lib.Extensions;
using DraneTro.Mobile.Services.Config;
using DraneTro.Mobile.ViewModels.Base;
using DraneTro.Mobile.Views.Auth.SignUp;

namespace DraneTro.Mobile.ViewModels.Auth.SignUp;

/// <summary>
/// Sign-up flow: hosts the shared SignUpViewModel (organization URL -> account), exposes the
/// localized field states and pickers for the page, and hands navigation to the coordinator.
/// </summary>
public partial class SignUpHostViewModel(ISignUpPage signUpPage, SignUpViewModel form,
    IAuthenticationService authenticationService) : BaseViewModel(signUpPage), ISignUpHostViewModel
{
    /// <summary>
    /// Owned for the view model's lifetime. Dispose cancels it and unhooks its PropertyChanged, so
    /// it must not be swapped after OnCreated.
    /// </summary>
    private readonly SignUpViewModel _form = form;
    private readonly IAuthenticationService _authenticationService = authenticationService;

    /// <summary>The shared step machine; bound by the page's child SignUpView.</summary>
    public SignUpViewModel Form
    {
        get
        {
            return _form;
        }
    }

    /// <summary>Properties whose text depends on the current language, re-raised when it changes.</summary>
    private static readonly string[] LocalizedProjections =
    [
        nameof(CountryOptions), nameof(SelectedCountry), nameof(DemoPresetOptions), nameof(SelectedDemoPreset),
        nameof(SlugStatus), nameof(UserNameStatus), nameof(EmailStatus),
        nameof(ConfirmPasswordStatus), nameof(CaptchaStatus), nameof(TermsSentence)
    ];

    /// <summary>
    /// Resolved on every access, not cached. Event subscribe and unsubscribe both go through this
    /// getter, so both must reach the same service instance.
    /// </summary>
    [AllowNull, MaybeNull]
    private ILocalizationService Localization => DependencyResolver.GetService<ILocalizationService>();
    [AllowNull, MaybeNull]
    private IWebAppConfig WebApp => DependencyResolver.GetService<IWebAppConfig>();

    /// <summary>Drives the two wizard stages of the sign-up view (bound by the page).</summary>
    public bool IsOrganizationStep => !_form.IsSuccess && _form.CurrentStep == 1;
    /// <summary>
    /// IsSuccess takes priority over CurrentStep, so only one of the three stage flags is ever true
    /// at a time.
    /// </summary>
    public bool IsAccountStep => !_form.IsSuccess && _form.CurrentStep == 2;
    public bool IsSuccessStep => _form.IsSuccess;
    public bool ShowProgress => !_form.IsSuccess;

    /// <summary>0.5 and 1 across the two steps (the success state shows no progress).</summary>
    public double Progress => _form.CurrentStep / 2d;
    /// <summary>
    /// Unlike IsAccountStep, this stays true after success, so anything shown once step 2 is
    /// reached keeps showing.
    /// </summary>
    public bool IsAccountStepReached => _form.CurrentStep >= 2;

    public FieldStatus SlugStatus
    {
        get
        {
            // Order matters here. A local format error hides any availability result, and
            // availability hides the server error key. With no result at all the help text shows.
            if (_form.SlugFormatError != null)
            {
                return Error(SlugFormatText(_form.SlugFormatError));
            }

            if (_form.SlugAvailable == false)
            {
                return Error(this.Localization["signup.slugTaken"]);
            }

            if (_form.SlugAvailable == true)
            {
                return Success(this.Localization["signup.slugAvailable"]);
            }

            return _form.SlugError == null
                ? Help(this.Localization["signup.orgUrlHelp"])
                : Error(this.Localization[_form.SlugError]);
        }
    }

    /// <summary>
    /// null means "not checked yet" unless the check failed. Only then does it show an error
    /// instead of an empty row.
    /// </summary>
    public FieldStatus UserNameStatus => _form.UserNameAvailable switch
    {
        false => Error(this.Localization["signup.usernameTaken"]),
        true => Success(this.Localization["signup.usernameAvailable"]),
        null when _form.UserNameCheckFailed => Error(this.Localization["signup.checkFailed"]),
        null => FieldStatus.None
    };

    /// <summary>
    /// A bad format overrides availability, so a stale "available" result is never shown for a
    /// malformed address.
    /// </summary>
    public FieldStatus EmailStatus => _form.EmailFormatValid == false
        ? Error(this.Localization["signup.emailInvalidFormat"])
        : _form.EmailAvailable switch
        {
            false => Error(this.Localization["signup.emailTaken"]),
            true => Success(this.Localization["signup.emailAvailable"]),
            null when _form.EmailCheckFailed => Error(this.Localization["signup.checkFailed"]),
            null => FieldStatus.None
        };

    /// <summary>
    /// Confirm-password row state: the message row turns red only on a non-empty mismatch.
    /// </summary>
    public FieldStatus ConfirmPasswordStatus =>
        string.IsNullOrEmpty(_form.ConfirmPassword) || _form.PasswordsMatch
            ? FieldStatus.None
            : Error(this.Localization["signup.passwordMismatch"]);

    /// <summary>
    /// An empty confirmation shows neither error nor success.
    /// </summary>
    public bool ConfirmPasswordIsSuccess =>
        !string.IsNullOrEmpty(_form.ConfirmPassword) && _form.PasswordsMatch;

    public FieldStatus CaptchaStatus => string.IsNullOrEmpty(_form.CaptchaAnswer) || _form.IsCaptchaValid
        ? FieldStatus.None
        : Error(this.Localization["signup.captcha.error"]);

    public bool CaptchaIsSuccess => _form.IsCaptchaValid;

    /// <summary>The arithmetic question shown inside the captcha image, e.g. "7 + 5 = ?".</summary>
    public string CaptchaPrompt => _form.CaptchaQuestion + " = ?";
    public bool HasSubmitError => !string.IsNullOrEmpty(_form.ErrorMessage);

    /// <summary>
    /// Terms consent line, joined from its translated pieces: the lead-in, the terms link,
    /// the conjunction, the privacy link, the sales part and the closing punctuation.
    /// </summary>
    public string TermsSentence =>
        $"{Localization["signup.terms"]} {Localization["signup.terms.link"]} {Localization["signup.terms.and"]} {Localization["signup.terms.privacy"]}{Localization["signup.terms.sales"]}{Localization["signup.terms.dot"]}";

    /// <summary>
    /// Country picker options, built once from the shared catalog (ISO is language-agnostic); the
    /// sentinel row with an empty code shows the localized "not specified" label.
    /// </summary>
    private IReadOnlyList<CountryRow>? _countryOptions;
    public IReadOnlyList<CountryRow> CountryOptions
    {
        get
        {
            // Cached until the language changes. The labels are built in the language current on
            // first access.
            return _countryOptions ??= Countries.All
                .Select(c => new CountryRow(c.Code, c.Flag + " " + (string.IsNullOrEmpty(c.Code) ? this.Localization["country.notSpecified"] : c.Name)))
                .ToList();
        }
    }

    /// <summary>Mutable binding surface for the picker; writes store the row's ISO code in the form.</summary>
    public CountryRow? SelectedCountry
    {
        get
        {
            // Returns null when the form's code is not in the catalog, which leaves the picker
            // empty.
            return CountryOptions.FirstOrDefault(c => string.Equals(c.Code, _form.Country, StringComparison.OrdinalIgnoreCase));
        }
        set
        {
            // Pickers write null while their items are swapped on a language change. Ignoring it
            // keeps the stored code.
            if (value == null)
            {
                return;
            }

            _form.Country = value.Code;
        }
    }

    private IReadOnlyList<DemoPresetRow>? _demoPresetOptions;
    /// <summary>Demo organization type picker; presets sorted by display name in the current language.</summary>
    public IReadOnlyList<DemoPresetRow> DemoPresetOptions
    {
        get
        {
            // The "none" row always stays first. Only the presets after it are sorted, using the
            // current culture's case-insensitive order.
            return _demoPresetOptions ??= new[]
                {
                    new DemoPresetRow(null, this.Localization["signup.demoType.none"])
                }
                .Concat(SignUpPresets.Options
                    .Select(o => new DemoPresetRow(o.Preset, Localization[o.LabelKey]))
                    .OrderBy(r => r.Label, StringComparer.Create(Localization.Culture, ignoreCase: true)))
                .ToList();
        }
    }

    /// <summary>Mutable binding surface for the demo-type picker; writes store the preset (or
    /// null for the non-demo default) in the form.</summary>
    public DemoPresetRow? SelectedDemoPreset
    {
        get
        {
            // Matches a null preset to the "none" row, so the non-demo default is shown as
            // selected.
            return DemoPresetOptions.FirstOrDefault(r => r.Preset == _form.DemoPreset);
        }
        set
        {
            if (value == null)
            {
                return;
            }

            _form.DemoPreset = value.Preset;
        }
    }

    /// <summary>Raised whenever the wizard's step or stage changes (UI refresh).</summary>
    public event Action? StepChanged;

    public override void OnCreated()
    {
        base.OnCreated();
        // Hooked before the default country is assigned, so that write raises SelectedCountry too.
        _form.PropertyChanged += OnFormChanged;
        Localization.LanguageChanged += OnLanguageChanged;
        // A country already in the form (for example, kept from earlier) is never overwritten.
        if (_form.Country.IsEmpty())
        {
            _form.Country = DefaultCountry();
        }
    }

    /// <summary>Country-picker default: the device region when it is in the catalog, otherwise Poland.</summary>
    private const string DefaultCountryCode = "PL";

    private static string DefaultCountry()
    {
        string region;
        try
        {
            // CurrentRegion can throw ArgumentException for a culture with no region. That case
            // falls back to the fixed default.
            region = RegionInfo.CurrentRegion.TwoLetterISORegionName;
        }
        catch (ArgumentException)
        {
            region = string.Empty;
        }

        // The empty-code sentinel is skipped, so an empty region can never match it.
        return Countries.All.Any(c => c.Code.IsNotEmpty() && string.Equals(c.Code, region, StringComparison.OrdinalIgnoreCase))
            ? region.ToUpperInvariant()
            : DefaultCountryCode;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Stops the in-flight checks or sign-up before unhooking, so late results don't update
            // a disposed host.
            _form.Cancel();
            _form.PropertyChanged -= OnFormChanged;
            Localization.LanguageChanged -= OnLanguageChanged;
        }

        base.Dispose(disposing);
    }

    /// <summary>New culture: drop the cached picker catalogs so they re-localize, and clear the
    /// lookup error (its text is a snapshot in the previous language, like a status message).</summary>
    private void OnLanguageChanged()
    {
        // The caches are cleared before the notifications below, so bound readers rebuild the
        // lists in the new language.
        _countryOptions = null;
        _demoPresetOptions = null;
        LoginLookupError = string.Empty;

        foreach (var name in LocalizedProjections)
        {
            OnPropertyChanged(name);
        }
    }

    private void OnFormChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(SignUpViewModel.CurrentStep):
                OnPropertyChanged(nameof(IsOrganizationStep));
                OnPropertyChanged(nameof(IsAccountStep));
                OnPropertyChanged(nameof(Progress));
                OnPropertyChanged(nameof(IsAccountStepReached));
                StepChanged?.Invoke();
                break;
            case nameof(SignUpViewModel.IsSuccess):
                OnPropertyChanged(nameof(IsOrganizationStep));
                OnPropertyChanged(nameof(IsAccountStep));
                OnPropertyChanged(nameof(IsSuccessStep));
                OnPropertyChanged(nameof(ShowProgress));
                StepChanged?.Invoke();
                break;
            case nameof(SignUpViewModel.OrganizationSlug):
                // Each edit starts a new check without awaiting it. SlugStatus is raised right
                // away so the row reflects the edited text at once.
                _form.CheckSlugAsync().Forget();
                OnPropertyChanged(nameof(SlugStatus));
                break;
            case nameof(SignUpViewModel.SlugError):
            case nameof(SignUpViewModel.SlugFormatError):
            case nameof(SignUpViewModel.SlugAvailable):
                OnPropertyChanged(nameof(SlugStatus));
                break;
            case nameof(SignUpViewModel.CanContinueFromOrganization):
                // The relay command does not watch the form, so its enabled state must be pushed
                // here.
                NextCommand.NotifyCanExecuteChanged();
                break;
            case nameof(SignUpViewModel.UserName):
                _form.CheckUserNameAsync().Forget();
                OnPropertyChanged(nameof(UserNameStatus));
                break;
            case nameof(SignUpViewModel.UserNameAvailable):
            case nameof(SignUpViewModel.UserNameCheckFailed):
                OnPropertyChanged(nameof(UserNameStatus));
                break;
            case nameof(SignUpViewModel.Email):
                _form.CheckEmailAsync().Forget();
                OnPropertyChanged(nameof(EmailStatus));
                break;
            case nameof(SignUpViewModel.EmailFormatValid):
            case nameof(SignUpViewModel.EmailCheckFailed):
            case nameof(SignUpViewModel.EmailAvailable):
                OnPropertyChanged(nameof(EmailStatus));
                break;
            case nameof(SignUpViewModel.ConfirmPassword):
            case nameof(SignUpViewModel.Password):
                OnPropertyChanged(nameof(ConfirmPasswordStatus));
                OnPropertyChanged(nameof(ConfirmPasswordIsSuccess));
                break;
            case nameof(SignUpViewModel.CaptchaAnswer):
                OnPropertyChanged(nameof(CaptchaStatus));
                OnPropertyChanged(nameof(CaptchaIsSuccess));
                break;
            case nameof(SignUpViewModel.CanSubmitAccount):
                SubmitCommand.NotifyCanExecuteChanged();
                break;
            case nameof(SignUpViewModel.IsLoading):
                // Only HaveAccount is gated on IsLoading. Back checks IsLoading itself, because it
                // has to stay claimable to block exits.
                HaveAccountCommand.NotifyCanExecuteChanged();
                break;
            case nameof(SignUpViewModel.ErrorMessage):
                OnPropertyChanged(nameof(HasSubmitError));
                break;
            case nameof(SignUpViewModel.Country):
                OnPropertyChanged(nameof(SelectedCountry));
                break;
            case nameof(SignUpViewModel.DemoPreset):
                OnPropertyChanged(nameof(SelectedDemoPreset));
                break;
        }
    }

    /// <summary>
    /// Continue is enabled when the organization step is complete; "I have an account" is
    /// available while no request is in flight.
    /// </summary>
    private bool CanNext() => _form.CanContinueFromOrganization;
    private bool CanLeave() => !_form.IsLoading;

    /// <summary>
    /// Field focus loss: a blurred field re-runs its uniqueness check.
    /// </summary>
    [RelayCommand(AllowConcurrentExecutions = true)]
    private Task SlugUnfocused() => _form.CheckSlugOnBlurAsync();

    [RelayCommand(AllowConcurrentExecutions = true)]
    private Task UserNameUnfocused() => _form.CheckUserNameOnBlurAsync();

    [RelayCommand(AllowConcurrentExecutions = true)]
    private Task EmailUnfocused() => _form.CheckEmailOnBlurAsync();

    [RelayCommand(CanExecute = nameof(CanNext))]
    private void Next() => _form.NextStep();

    private bool CanSubmit() => _form.CanSubmitAccount;

    [RelayCommand(CanExecute = nameof(CanSubmit))]
    private Task Submit() => _form.SignUpAsync();

    /// <summary>Only claimed while there is an in-flight request or a previous step to return to.</summary>
    public bool HandlesBack => _form.IsLoading || (!_form.IsSuccess && _form.CurrentStep > 1);

    /// <summary>
    /// Back walks the wizard first: the account step returns to the organization (form kept), and
    /// otherwise sign-up is left. While a request is in flight every exit stays blocked.
    /// </summary>
    [RelayCommand]
    private Task Back()
    {
        if (_form.IsLoading)
        {
            return Task.CompletedTask;
        }

        // Success is terminal. Back from there leaves sign-up instead of returning to a step.
        if (!_form.IsSuccess && _form.CurrentStep > 1)
        {
            _form.PreviousStep();
            return Task.CompletedTask;
        }

        return Coordinator.Instance.LeaveSignUpAsync();
    }

    /// <summary>Leave sign-up for the slug login.</summary>
    [RelayCommand(CanExecute = nameof(CanLeave))]
    private Task HaveAccount() => Coordinator.Instance.OpenSlugLoginAsync();

    [RelayCommand]
    private Task OpenTerms() => OpenWebPageAsync("/terms");

    [RelayCommand]
    private Task OpenPrivacy() => OpenWebPageAsync("/privacy");

    // Best effort: a failure to open the system browser never blocks account creation.
    private async Task OpenWebPageAsync(string path)
    {
        try
        {
            // Builds the URL by joining strings, so WebAppUrl is expected to have no trailing
            // slash. All exceptions are swallowed.
            await Browser.Default.OpenAsync(new Uri(WebApp.WebAppUrl + path), BrowserLaunchMode.SystemPreferred);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// "Your account already exists" link: resolves the typed organization URL (slug) and switches to
    /// the specific account login page, pre-filled with the entered username.
    /// </summary>
    [RelayCommand]
    private async Task GoToLogin()
    {
        // Repeated taps are ignored while a lookup is running. The finally block always releases
        // the flag, even if the lookup or navigation throws.
        if (IsBusy)
        {
            return;
        }

        try
        {
            IsBusy = true;
            LoginLookupError = string.Empty;

            // The slug and username are trimmed here only. The stored values are left unchanged.
            var lookup = await _authenticationService.LoadOrganizationAsync(_form.OrganizationSlug.Trim());
            if (lookup != null && lookup.IsSuccess && lookup.Organization != null)
            {
                await Coordinator.Instance.OrganizationResolvedAsync(
                    lookup.Organization, _form.UserName.Trim());
            }
            else
            {
                // A null result is reported as not found. Only an explicit NetworkError outcome
                // shows the network text.
                LoginLookupError = lookup?.Outcome == AuthOutcome.NetworkError
                    ? this.Localization["orgLogin.networkErrorDesc"]
                    : this.Localization["orgLogin.notFoundDesc"];
            }
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// Error text shown after "Go to login" fails to resolve the typed organization URL (not found
    /// or a network error). Cleared when a new lookup starts or the language changes.
    /// </summary>
    [ObservableProperty]
    private string _loginLookupError = string.Empty;

    /// <summary>
    /// The generated setter calls this, so HasLoginLookupError stays in step with the text.
    /// </summary>
    partial void OnLoginLookupErrorChanged(string value)
    {
        OnPropertyChanged(nameof(HasLoginLookupError));
    }

    public bool HasLoginLookupError => this.LoginLookupError.IsNotEmpty();

    /// <summary>
    /// Field status factories for the bound validation rows.
    /// </summary>
    private static FieldStatus Error(string text) => new FieldStatus(text, FieldStatusKind.Error);
    private static FieldStatus Success(string text) => new FieldStatus(text, FieldStatusKind.Success);
    private static FieldStatus Help(string text) => new FieldStatus(text, FieldStatusKind.Help);

    /// <summary>
    /// The shared slug format error key mapped to its translation; the length errors are
    /// formatted with the 5 and 56 character limits.
    /// </summary>
    private string SlugFormatText(string key) => key switch
    {
        "signup.slugTooShort" => Localization.Format(key, 5),
        "signup.slugTooLong" => Localization.Format(key, 56),
        _ => Localization[key]
    };

}
