using System.Collections.ObjectModel;
using CommunityToolkit.Maui;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Core.Services.Auth;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.Services.Settings;
using DraneTro.Lib.Extensions;
using DraneTro.Mobile.Services.Biometrics;
using DraneTro.Mobile.ViewModels.Base;
using DraneTro.Mobile.Views.Auth.PinLogin;

namespace DraneTro.Mobile.ViewModels.Auth.PinLogin;

/// <summary>
/// The large dialpad that signs a staff member in with a 2-digit staff id
/// and a 4-digit PIN.
///
/// Two fields are tappable — the staff id and the PIN. The active one takes
/// digits from the shared keypad and shows a progress bar beneath it; the
/// inactive one stays put. Tap the other to switch.
///
/// As well as signing in, the keypad unlocks a terminal put to sleep
/// (<see cref="PinLoginMode.FromLock"/>) — that mode offers no way back.
/// </summary>
/// <remarks>
/// The progress bar is one <see cref="PinDot"/> per digit. The dots are created
/// once and toggled rather than rebuilt on every keystroke.
/// </remarks>
public partial class PinLoginViewModel : BaseViewModel<PinLoginIntent>, IPinLoginViewModel
{
    private const int StaffIdLength = 2;

    private const int PinLength = 4;

    /// <summary>
    /// How long a failed search for a venue tablet is trusted, so PINs typed
    /// meanwhile don't search again.
    /// </summary>
    private static readonly TimeSpan AgentSearchSkipWindow = TimeSpan.FromSeconds(60);

    private readonly IAuthenticationService _authenticationService;

    private readonly IProfileService _profileService;

    private string _pin;

    /// <summary>
    /// The message left by the offline attempt, shown instead of the online one.
    /// </summary>
    private string? _offlineError;

    /// <summary>
    /// The offline check while it runs; null once it has finished.
    /// </summary>
    private Task? _offlineCheck;

    /// <summary>
    /// When the search for a venue tablet last failed; null when it did not.
    /// Read and written only on the UI thread.
    /// </summary>
    private DateTime? _agentSearchFailedAt;

    public PinLoginViewModel(
        IPinLoginPage pinLoginPage,
        IAuthenticationService authenticationService,
        IProfileService profileService)
        : base(pinLoginPage)
    {
        _authenticationService = authenticationService;
        _profileService = profileService;
        _staffId = string.Empty;
        _pin = string.Empty;
        // The collection holds exactly PinLength dots. SetPin only toggles them, so this count
        // must match PinLength.
        PinDots = new ObservableCollection<PinDot>(Enumerable.Range(0, PinLength).Select(_ => new PinDot()));
        _errorMessage = string.Empty;
        _offlineStatus = string.Empty;
    }

    /// <summary>
    /// A terminal unlocked from the lock screen offers no way back.
    /// </summary>
    public bool BlocksBack => Intent?.Mode == PinLoginMode.FromLock;
    /// <summary>
    /// Resolved on first use and kept for the life of the view model.
    /// </summary>
    private ILocalizationService LocalizationService => field ??= Core.DependencyResolver.GetService<ILocalizationService>()!;

    private IBiometricService BiometricService => field ??= Core.DependencyResolver.GetService<IBiometricService>()!;

    private IDeviceSettingsService DeviceSettings => field ??= Core.DependencyResolver.GetService<IDeviceSettingsService>()!;

    #region Bindable properties

    /// <summary>
    /// Which of the two fields the dialpad is driving.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsStaffIdActive) ,nameof(IsPinActive))]
    public partial Field ActiveField { get; set; }

    /// <inheritdoc/>
    public bool IsStaffIdActive => ActiveField == Field.StaffId;
    

    /// <inheritdoc/>
    public bool IsPinActive => ActiveField == Field.Pin;

    /// <summary>
    /// The staff id exactly as typed — leading zeros matter, so it is never a
    /// number.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(StaffIdDisplay))]
    private string _staffId;

    /// <summary>
    /// The id as the progress bar shows it — at least one character, so the
    /// bar keeps its height while it is empty.
    /// </summary>
    public string StaffIdDisplay => StaffId.Length == 0 ? "\u00A0" : StaffId;

    /// <inheritdoc/>
    public ObservableCollection<PinDot> PinDots { get; }

    /// <summary>
    /// Why the last attempt failed; empty while there is nothing to say.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasError))]
    private string _errorMessage;

    /// <inheritdoc/>
    public bool HasError => !string.IsNullOrEmpty(ErrorMessage);

    /// <summary>
    /// The venue named above the form.
    /// </summary>
    public string OrganizationSlug => _profileService.OrganizationSlug;

    /// <summary>
    /// What the tablet knows about offline sign-in, for the header line —
    /// whether the venue has a staff list, what this tablet is allowed to do,
    /// and who last signed in. Empty while that is still being fetched, or
    /// when the tablet has nothing to say.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasOfflineStatus))]
    private string _offlineStatus;

    /// <inheritdoc/>
    public bool HasOfflineStatus => !string.IsNullOrEmpty(OfflineStatus);

    /// <inheritdoc/>
    [ObservableProperty]
    public partial bool CanUseBiometric { get; set; }

    #endregion

    public override void OnCreated()
    {
        base.OnCreated();
        ResolveBiometricOffer();

        // Fire and forget. The check runs while the member types, and Submit waits on it through
        // _offlineCheck when needed.
        if (Intent?.Mode == PinLoginMode.FromOfflineStart)
            CheckOfflineSignInAsync().Forget();

        // A stored session brings its staff id along, so only the PIN is left to type.
        if (Intent is { Mode: PinLoginMode.FromStoredSession, StaffId: { Length: > 0 } staffId })
        {
            StaffId = staffId;
            ActiveField = Field.Pin;
        }
    }

    /// <summary>
    /// Offers the fingerprint only to the member the stored unlock belongs to,
    /// and only when the device can take one.
    /// </summary>
    private void ResolveBiometricOffer()
    {
        // The fingerprint is offered only when coming from a stored session or the login page. The
        // lock screen and offline start never see it.
        if (Intent?.Mode is not (PinLoginMode.FromStoredSession or PinLoginMode.FromLogin)) return;

        var staffId = DeviceSettings.BiometricUnlockStaffId;
        if (string.IsNullOrEmpty(staffId)) return;

        var expected = Intent!.StaffId;
        // An empty expected id accepts whoever holds the stored unlock. A different id hides the
        // fingerprint.
        if (!string.IsNullOrEmpty(expected) && expected != staffId) return;

        CanUseBiometric = BiometricService.GetAvailability() == BiometricAvailability.Available;
    }

    #region Commands

    [RelayCommand]
    private async Task BiometricUnlock()
    {
        var staffId = DeviceSettings.BiometricUnlockStaffId;
        // Without a stored member there is nothing to unlock, so the tap does nothing.
        if (IsBusy || string.IsNullOrEmpty(staffId)) return;

        try
        {
            IsBusy = true;
            ErrorMessage = string.Empty;

            var ok = await BiometricService.AuthenticateAsync(
                LocalizationService["mobile.pin.biometric.title"],
                LocalizationService["mobile.pin.biometric.reason"],
                LocalizationService["pinLogin.pin"]);
            if (!ok)
            {
                ErrorMessage = LocalizationService["mobile.pin.biometric.failed"];
                return;
            }

            var unlocked = await _authenticationService.UnlockWithStoredSessionAsync(staffId);
            if (unlocked is null)
            {
                // The session is gone, so the affordance is now misleading.
                // Hide it until the next visit, when ResolveBiometricOffer
                // checks again.
                CanUseBiometric = false;
                ErrorMessage = LocalizationService["mobile.pin.biometric.noSession"];
                return;
            }

            // Both the fingerprint route and the online PIN report online true. Every offline
            // route reports false.
            await Coordinator.Instance.SignedInAsync(online: true);
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <inheritdoc/>
    [RelayCommand]
    private void Type(string digit)
    {
        if (IsBusy) return;
        ErrorMessage = string.Empty;

        if (ActiveField == Field.StaffId)
        {
            // Digits past the second are ignored. The second digit moves input to the PIN.
            if (StaffId.Length < StaffIdLength)
                StaffId += digit;

            if (StaffId.Length == StaffIdLength)
                ActiveField = Field.Pin;
            return;
        }

        // A fifth digit is ignored.
        if (_pin.Length >= PinLength) return;

        SetPin(_pin + digit);
        // The fourth digit submits by itself; there is no enter key.
        if (_pin.Length == PinLength)
            SubmitCommand.Execute(null);
    }

    [RelayCommand]
    private void Backspace()
    {
        if (IsBusy) return;
        ErrorMessage = string.Empty;

        // Backspace on an empty PIN steps back to the staff id without deleting any of it.
        if (ActiveField == Field.Pin && _pin.Length == 0)
        {
            ActiveField = Field.StaffId;
            return;
        }

        if (ActiveField == Field.StaffId)
        {
            if (StaffId.Length > 0) StaffId = StaffId[..^1];
        }
        else SetPin(_pin[..^1]);
    }

    [RelayCommand]
    private void Clear()
    {
        if (IsBusy) return;
        ErrorMessage = string.Empty;

        // Clear on an empty PIN wipes the staff id as well and starts over.
        if (ActiveField == Field.Pin && _pin.Length == 0)
        {
            StaffId = string.Empty;
            ActiveField = Field.StaffId;
            return;
        }

        if (ActiveField == Field.StaffId)
            StaffId = string.Empty;
        else SetPin(string.Empty);
    }

    [RelayCommand]
    private void Focus(string field)
    {
        if (IsBusy) return;

        ErrorMessage = string.Empty;
        // Any tap on a field empties the PIN, including a tap on the PIN field itself.
        SetPin(string.Empty);

        if (field == nameof(StaffId))
            StaffId = string.Empty;

        // Only the text "StaffId" selects the staff id; any other value selects the PIN.
        ActiveField = field == nameof(StaffId) ? Field.StaffId : Field.Pin;
    }

    [RelayCommand]
    private async Task Submit()
    {
        // The PIN must have all four digits. The staff id needs only one digit, because a shorter
        // id is allowed here.
        if (IsBusy || StaffId.Length == 0 || _pin.Length < PinLength) return;

        try
        {
            IsBusy = true;
            var result = await _authenticationService.PinScreenLoginAsync(StaffId, _pin);
            if (result.IsSuccess)
            {
                await Coordinator.Instance.SignedInAsync(online: true);

                return;
            }

            // No network is not a wrong PIN: without the server, the offline
            // routes are the only ones left to try.
            if (result.Outcome == AuthOutcome.NetworkError && await TryOfflineUnlockAsync())
                return;

            // Only the PIN is cleared; the staff id stays for the retry.
            SetPin(string.Empty);
            ActiveField = Field.Pin;
            // An offline message takes precedence over the online one, because it speaks for the
            // last route actually tried.
            ErrorMessage = _offlineError ?? (result.Outcome == AuthOutcome.NetworkError
                ? LocalizationService["orgLogin.networkErrorDesc"]
                : result.ErrorMessage ?? LocalizationService["pinLogin.error"]);
            // Cleared after use so the next failed attempt does not show this one's message.
            _offlineError = null;
        }
        finally
        {
            IsBusy = false;
        }
    }

    [RelayCommand]
    private async Task BackToLogin()
    {
        // These modes hold a signed-in session, so going back signs out first.
        if (Intent?.Mode is PinLoginMode.FromStoredSession or PinLoginMode.FromLogin)
        {
            // Backing out of a stored session means signing out, not just
            // moving on.
            await _authenticationService.LogoutAsync();

            await Coordinator.Instance.BackToLoginAsync();
            return;
        }

        if (Intent?.Mode == PinLoginMode.FromOfflineStart)
        {
            // Back to the start the offline sign-in came from.
            await Coordinator.Instance.StartAuthenticationAsync();
            return;
        }

        // Any other mode, including the lock screen, leaves through the coordinator.
        await Coordinator.Instance.LeavePinLoginAsync();
    }

    #endregion

    #region Option status

    /// <summary>
    /// Tries the offline routes in turn: this tablet's list while the check is
    /// still running, then a venue tablet, then the listed staff, and last the
    /// session stored for this member.
    /// </summary>
    /// <returns>Whether the member is signed in; otherwise
    /// <see cref="_offlineError"/> may say why.</returns>
    private async Task<bool> TryOfflineUnlockAsync()
    {
        // Copy the task first. RunOfflineCheckAsync sets the field to null when it finishes, so a
        // finished check can clear the field while this method is between the check and the await.
        var check = _offlineCheck;
        if (check is { IsCompleted: false })
        {
            // This route runs only while the tablet is still checking. It tries this tablet's own
            // list at once, so a PIN typed during the check does not wait on the search.
            var local = await _authenticationService.OfflineStaffSignInAsync(StaffId, _pin, false);
            if (local.IsSuccess)
            {
                await Coordinator.Instance.SignedInAsync(online: false);
                return true;
            }

            // Wait for the check to finish so that _agentSearchFailedAt reflects the search it
            // just ran before we decide whether to search again.
            await check;
        }

        // Example: the search failed at 12:00:00. A PIN at 12:00:45 is 45 s later, under 60 s, so
        // it skips the search. A PIN at 12:01:05 searches again.
        var skipSearch = _agentSearchFailedAt is { } failedAt
            && DateTime.UtcNow - failedAt < AgentSearchSkipWindow;

        var agent = await _authenticationService.AgentStaffSignInAsync(StaffId, _pin, !skipSearch);
        if (agent.IsSuccess)
        {
            await Coordinator.Instance.SignedInAsync(online: false);
            return true;
        }

        // A venue tablet that answered "wrong PIN" or "locked out" ends the attempt. The later
        // routes are not tried, so they cannot get round its verdict.
        if (agent.Outcome is OfflinePinOutcome.WrongPin or OfflinePinOutcome.LockedOut)
        {
            _offlineError = OfflineMessage(agent);
            return false;
        }

        var listed = await _authenticationService.OfflineStaffSignInAsync(StaffId, _pin, true);
        if (listed.IsSuccess)
        {
            await Coordinator.Instance.SignedInAsync(online: false);
            return true;
        }

        // Only "not listed" and "expired" fall through to the stored session. Any other verdict is
        // final and keeps its own message.
        if (listed.Outcome is not (OfflinePinOutcome.NotListed or OfflinePinOutcome.Expired))
        {
            _offlineError = OfflineMessage(listed);
            return false;
        }

        // The stored session only unlocks the member it belongs to.
        var restored = await _authenticationService.RestoreSessionAsync();
        // Compared as text after trimming, so "07" and "7" are different members.
        if (restored is null || !string.Equals(restored.Trim(), StaffId.Trim(), StringComparison.Ordinal))
        {
            // Show "other user" only when the member is not listed and a session exists for
            // someone else. Otherwise use the list's message, which may be null and leave the
            // generic error.
            _offlineError = listed.Outcome == OfflinePinOutcome.NotListed && restored is not null
                ? OfflineMessage(new OfflinePinResult(OfflinePinOutcome.OtherUser, 0))
                : OfflineMessage(listed);
            return false;
        }

        var unlocked = await _authenticationService.OfflineUnlockAsync(StaffId, _pin);
        if (unlocked.IsSuccess)
        {
            await Coordinator.Instance.SignedInAsync(online: false);
            return true;
        }

        _offlineError = OfflineMessage(unlocked);
        return false;
    }

    /// <summary>
    /// Starts the check of what offline sign-in the tablet can offer, keeping
    /// the running task so a PIN typed meanwhile can wait for it.
    /// </summary>
    /// <returns>The running check.</returns>
    private Task CheckOfflineSignInAsync()
    {
        return _offlineCheck = RunOfflineCheckAsync();
    }

    private async Task RunOfflineCheckAsync()
    {
        OfflineStatus = LocalizationService["mobile.pin.agent.checking"];
        try
        {
            var options = await _authenticationService.CheckOfflineSignInAsync();
            OfflineStatus = DescribeOffline(options);

            // No venue tablet found, or only this one without a list: remember
            // the failure so the next PIN skips the search for a while.
            _agentSearchFailedAt = options.VenueHasAgent && options.Agent is null or { IsThisTablet: true, HasList: false }
                ? DateTime.UtcNow
                : null;

            // Unless a tablet can already sign staff in from its list, suggest
            // whoever signed in last.
            if (options.Agent is not { HasList: true, CanSignIn: > 0 }
                && options.LastUser?.StaffId is { Length: > 0 } last
                && string.IsNullOrEmpty(StaffId))
            {
                StaffId = last;
                ActiveField = Field.Pin;
            }
        }
        catch (Exception)
        {
            // A nicety any time the server cannot be reached; the sign-in attempt
            // that brings this screen up still says what actually happened.
            OfflineStatus = string.Empty;
            // After an error no failure is remembered, so the next PIN always searches.
            _agentSearchFailedAt = null; // nothing to say; a PIN typed now searches
        }
        finally
        {
            // Cleared whether the check succeeds or fails. TryOfflineUnlockAsync reads null as
            // "finished".
            _offlineCheck = null;
        }
    }

    private string DescribeOffline(OfflineSignInOptions options)
    {
        // An empty status hides the header line through HasOfflineStatus.
        if (!options.VenueHasAgent)
            return string.Empty;

        if (options.Agent is { HasList: true, CanSignIn: > 0 })
        {
            return LocalizationService.Format(
                "mobile.pin.agent.connected",
                options.Agent.IsThisTablet
                    ? LocalizationService["mobile.pin.agent.thisTablet"]
                    : options.Agent.AgentName ?? string.Empty);
        }

        // With no venue tablet found the message is "not found". Otherwise it names the tablet
        // that has no list.
        var name = options.Agent is null
            ? LocalizationService["mobile.pin.agent.notFound"]
            : LocalizationService.Format(
                "mobile.pin.agent.noList",
                options.Agent.IsThisTablet
                    ? LocalizationService["mobile.pin.agent.thisTablet"]
                    : options.Agent.AgentName ?? string.Empty);

        var last = options.LastUser is { } user
            ? LocalizationService.Format("mobile.pin.agent.onlyLast", $"{user.FirstName} {user.LastName}".Trim())
            : LocalizationService["mobile.pin.agent.nobody"];

        // Example: "Not found." plus the last user's line gives "Not found. <last user line>".
        return $"{name} {last}";
    }

    /// <summary>
    /// Turns an offline verdict into the message shown under the keypad; null
    /// when there is nothing particular to say.
    /// </summary>
    private string? OfflineMessage(OfflinePinResult verdict) => verdict.Outcome switch
    {
        OfflinePinOutcome.WrongPin => LocalizationService.Format("mobile.pin.offline.wrong", verdict.AttemptsRemaining),
        OfflinePinOutcome.LockedOut => LocalizationService["mobile.pin.offline.locked"],
        OfflinePinOutcome.Expired => LocalizationService["mobile.pin.offline.expired"],
        OfflinePinOutcome.OtherUser => LocalizationService["mobile.pin.offline.otherUser"],
        _ => null
    };

    #endregion

    /// <summary>
    /// Renders the PIN as filled and empty dots for the progress bar.
    /// </summary>
    private void SetPin(string value)
    {
        _pin = value;
        // A dot is filled for each typed digit. Two digits fill dots 0 and 1 and leave 2 and 3
        // empty.
        for (var i = 0; i < PinDots.Count; i++)
            PinDots[i].IsFilled = i < value.Length;
    }

    public enum Field
    {
        StaffId,
        Pin
    }
}
