using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Core;
using DraneTro.Core.Services.Auth;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Profile;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Services;
using DraneTro.Mobile.ViewModels.Base;
using DraneTro.Mobile.Views.Auth.Login;

namespace DraneTro.Mobile.ViewModels.Login;

/// <summary>
/// Login-by-password ViewModel.
/// <para>The login is a username, not an e-mail address.</para>
/// </summary>
public partial class LoginViewModel(
    ILoginPage loginPage,
    IAuthenticationService authenticationService,
    IProfileService profileService)
    : BaseViewModel<LoginIntent>(loginPage), ILoginViewModel
{
    /// <summary>
    /// Also holds the saved organization hints that the name and logo fall back to.
    /// </summary>
    private readonly IAuthenticationService _authenticationService = authenticationService;

    private readonly IProfileService _profileService = profileService;

    /// <summary>
    /// Lazy-loaded localization service rendering the "Login to …" fragment.
    /// </summary>
    private ILocalizationService LocalizationService =>
        DependencyResolver.GetService(ref _cachedLocalizationService)!;

    [AllowNull]
    [MaybeNull]
    private ILocalizationService? _cachedLocalizationService;

    /// <summary>
    /// The page label. The fragment carries the words around the name, so a
    /// translation that reorders the sentence needs no code change.
    /// </summary>
    public string LoginTo => LocalizationService.Format("orgLogin.title", OrganizationName);

    public string OrganizationName
    {
        get
        {
            // An empty name in the intent counts as missing and falls through to the saved hints.
            string? fromIntent = Intent?.Organization?.Name;
            if (!string.IsNullOrEmpty(fromIntent)) return fromIntent;

            // No organization in the intent: the saved name, while the saved
            // slug still names this organization, else the slug itself.
            var saved = SavedForThisOrganization(_authenticationService.SavedOrganizationName);
            if (!string.IsNullOrEmpty(saved)) return saved;
            // Last resort, so the header shows something even when no name was ever saved.
            return _profileService.OrganizationSlug;
        }
    }

    /// <summary>
    /// The org's logo, resolved against the configured Api host.
    /// <para>Taken from the intent's organization when there is one, else from
    /// the saved hint, as for <see cref="OrganizationName"/>.</para>
    /// </summary>
    public string LogoUrl
    {
        get
        {
            // Resolved here, on every read of the logo URL.
            var api = Config;
            var fromIntent = Intent?.Organization;
            // An intent organization is used even when its logo is empty; the saved logo is never
            // mixed in.
            var url = fromIntent is not null
                ? fromIntent.LogoUrl
                : SavedForThisOrganization(_authenticationService.SavedOrganizationLogoUrl);
            // The raw value may be relative, so it is resolved against the configured host.
            return api.ApiUrl(url);
        }
    }

    /// <summary>
    /// A saved hint only describes THIS organization while the saved slug
    /// still names it.
    /// </summary>
    private string? SavedForThisOrganization(string? value) =>
        string.Equals(_authenticationService.SavedOrganizationSlug, _profileService.OrganizationSlug,
            StringComparison.OrdinalIgnoreCase) ? value : null;

    /// <summary>
    /// Lazy-loaded config service the logo URL is resolved against.
    /// </summary>
    private IConfigService Config =>
        DependencyResolver.GetService(ref _cachedCfg)!;

    [AllowNull]
    [MaybeNull]
    private IConfigService? _cachedCfg;

    /// <summary>True when there is a logo to show; the view swaps to a
    /// default avatar otherwise.</summary>
    public bool HasLogo => !string.IsNullOrEmpty(LogoUrl);

    /// <summary>The default avatar shown when an organization has no logo: a
    /// letter.</summary>
    public bool ShowAvatarLetter => !HasLogo;

    /// <summary>First letter of the organization's name — the avatar content
    /// when there is no logo. "?" before it is known, so the circle is never
    /// empty.</summary>
    public string AvatarLetter
    {
        get
        {
            string name = OrganizationName;
            // The null check also covers an empty name: "acme" gives "A", "" gives "?".
            return name?.Length > 0 ? name[..1].ToUpperInvariant() : "?";
        }
    }

    /// <summary>True when the last attempt failed. Drives the error block.</summary>
    public bool HasLoginError => !string.IsNullOrEmpty(LoginError);

    /// <summary>
    /// Gates the submit command's own CanExecute — the button enables only
    /// when both fields are filled.
    /// </summary>
    private bool CanTryLogin()
    {
        // Whitespace-only fields count as empty, so "  " in either field keeps the button
        // disabled.
        return !string.IsNullOrWhiteSpace(Login) && !string.IsNullOrWhiteSpace(Password);
    }

    /// <summary>
    /// Tries the entered credentials against the API and, on success, signs in.
    ///
    /// Sends the username verbatim (only trimmed); case is the admin's choice.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanTryLogin))]
    private async Task TryLogin()
    {
        // Guards a second tap while a login is in flight; the CanExecute check does not.
        if (IsBusy) return;
        try
        {
            IsBusy = true;

            // Only the login is trimmed; the password is sent exactly as typed.
            AuthResult result = await _authenticationService.LoginAsync(Login.Trim(), Password);

            if (result.IsSuccess)
            {
                // Offline unlocks go through OfflineStartAsync instead and
                // never reach this.
                await Coordinator.Instance.SignedInAsync(true);
                // Returning here skips any error; IsBusy is still cleared by finally.
                return;
            }

            // Offline wins over the failure copy: an outage reads as
            // wrong credentials and sends the caller retyping a
            // password that was never at fault.
            LoginError = result.Outcome == AuthOutcome.NetworkError
                ? LocalizationService["orgLogin.networkErrorDesc"]
                : result.ErrorMessage ?? LocalizationService["mobile.login.error"];
        }
        finally
        {
            // Cleared on success, failure and exception alike, so the button never stays locked.
            IsBusy = false;
        }
    }

    /// <summary>
    /// PIN-pad fallback, handed off to the coordinator.
    /// </summary>
    [RelayCommand]
    private Task OpenPinLogin() => Coordinator.Instance.OpenPinLoginAsync();

    /// <summary>
    /// Re-enters the organization picker: forgets the selection, logs out and
    /// lets the coordinator tear the session down.
    /// </summary>
    [RelayCommand]
    private Task ChangeOrganization()
    {
        // Forgets before logging out, so the teardown never falls back to the old organization.
        _authenticationService.ForgetOrganization();
        _authenticationService.Logout();
        return Coordinator.Instance.SignedOutAsync();
    }

    public override void OnCreated()
    {
        base.OnCreated();
        // Subscribed once per instance; the disposing path removes it.
        LocalizationService.LanguageChanged += OnLanguageChanged;
    }

    public override Task LoadDataAsync()
    {
        // Pre-fill the login from the intent only on the FIRST load — and never
        // over what the user has typed.
        if (!_userNamePrefilled && Login.IsEmpty())
        {
            // Only the intent's username is used; a null or empty one leaves the field blank.
            var fromIntent = Intent?.UserName;
            if (!string.IsNullOrEmpty(fromIntent))
                Login = fromIntent;
        }

        // Set even when nothing was pre-filled, so a later intent cannot fill the field on a
        // reload.
        _userNamePrefilled = true;
        return base.LoadDataAsync();
    }

    /// <summary>Recomputed, because a switch triggers no navigation to rebind through.</summary>
    private void OnLanguageChanged() => OnPropertyChanged(nameof(LoginTo));

    /// <summary>Guards the prefill so a reload cannot overwrite typed input.</summary>
    private bool _userNamePrefilled;

    protected override void Dispose(bool disposing)
    {
        // Removed only on the disposing path, while the cached service is still reachable.
        if (disposing)
            LocalizationService.LanguageChanged -= OnLanguageChanged;

        base.Dispose(disposing);
    }

    /// <summary>
    /// The typed login. Editing it clears the last error.
    /// </summary>
    [NotifyCanExecuteChangedFor(nameof(TryLoginCommand))]
    [ObservableProperty] private string _login = string.Empty;

    /// <summary>
    /// Each change re-evaluates CanTryLogin so the button tracks both fields.
    /// </summary>
    [NotifyCanExecuteChangedFor(nameof(TryLoginCommand))]
    [ObservableProperty] private string _password = string.Empty;

    /// <summary>
    /// Every change to the error also refreshes HasLoginError for the error block.
    /// </summary>
    [NotifyPropertyChangedFor(nameof(HasLoginError))]
    [ObservableProperty] private string _loginError = string.Empty;

    /// <summary>
    /// Also runs on the intent pre-fill, which leaves the error blank.
    /// </summary>
    partial void OnLoginChanged(string value) => LoginError = string.Empty;

    /// <summary>
    /// Any edit clears a stale failure message before the next attempt.
    /// </summary>
    partial void OnPasswordChanged(string value) => LoginError = string.Empty;
}
