/*
 * Holds the signed-in user's profile for display and drives three separate forms: editing the
 * name, changing the password and setting a PIN. LoadFromState copies the display fields from the
 * profile service's current user. Each form has a Prepare method that resets its inputs and error
 * key, a CanSave property that is re-raised whenever one of its inputs changes, and an async Save
 * method that calls the user service. Errors are exposed as localization keys, not text. A
 * successful name edit stores the returned user in the profile service and reloads the display
 * fields, and a successful PIN save marks the user as having a PIN.
 */
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Identity;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels;

public partial class ProfileViewModel : ObservableObject
{
    private readonly UserService         _userService;
    private readonly IProfileService     _profileService;

    /// <summary>
    /// Changing FirstName or LastName also raises a change for Initials, so bound views refresh it.
    /// </summary>
    [ObservableProperty][NotifyPropertyChangedFor(nameof(Initials))]
    private string  _firstName = "";
    [ObservableProperty][NotifyPropertyChangedFor(nameof(Initials))]
    private string  _lastName  = "";

    public string Initials => ComputeInitials(FirstName, LastName);

    [ObservableProperty] private string? _userName;
    [ObservableProperty] private string? _email;
    [ObservableProperty] private string? _staffId;
    [ObservableProperty] private string? _roleName;

    // ── Edit profile ──────────────────────────────────────────────
    [ObservableProperty][NotifyPropertyChangedFor(nameof(CanSaveEdit))]
    private string  _editFirstName = "";
    [ObservableProperty][NotifyPropertyChangedFor(nameof(CanSaveEdit))]
    private string  _editLastName  = "";
    [ObservableProperty][NotifyPropertyChangedFor(nameof(CanSaveEdit))]
    private bool   _editSaving;
    [ObservableProperty] private string? _editErrorKey;

    // ── Change password ───────────────────────────────────────────
    [ObservableProperty][NotifyPropertyChangedFor(nameof(CanSavePassword))]
    private string _currentPw = "";
    [ObservableProperty][NotifyPropertyChangedFor(nameof(CanSavePassword))]
    private string _newPw     = "";
    [ObservableProperty][NotifyPropertyChangedFor(nameof(CanSavePassword))]
    private string _confirmPw = "";
    [ObservableProperty][NotifyPropertyChangedFor(nameof(CanSavePassword))]
    private bool   _pwSaving;
    [ObservableProperty] private string? _pwErrorKey;

    // ── Change PIN ────────────────────────────────────────────────
    [ObservableProperty][NotifyPropertyChangedFor(nameof(CanSavePin))]
    private string _pin        = "";
    [ObservableProperty][NotifyPropertyChangedFor(nameof(CanSavePin))]
    private string _pinConfirm = "";
    [ObservableProperty][NotifyPropertyChangedFor(nameof(CanSavePin))]
    private bool   _pinSaving;
    [ObservableProperty] private string? _pinErrorKey;

    public ProfileViewModel(UserService userService, IProfileService profileService)
    {
        _userService    = userService;
        _profileService = profileService;
    }

    // ── Load from state ───────────────────────────────────────────
    public void LoadFromState()
    {
        // With no current user the method returns early, and the display fields keep whatever
        // values they had before.
        var user = _profileService.CurrentUser; if (user == null) return;
        FirstName = user.FirstName ?? "";
        LastName  = user.LastName  ?? "";
        UserName  = user.UserName;
        Email     = user.Email;
        StaffId   = user.StaffId;
        RoleName  = user.RoleName;
    }

    // ── Edit ──────────────────────────────────────────────────────
    public bool CanSaveEdit =>
        !EditSaving &&
        !string.IsNullOrWhiteSpace(EditFirstName) &&
        !string.IsNullOrWhiteSpace(EditLastName) &&
        (EditFirstName.Trim() != FirstName || EditLastName.Trim() != LastName);

    /// <summary>
    /// Seeding the edit fields with the current names keeps CanSaveEdit false until a trimmed name
    /// actually differs, so "Ann " against "Ann" still counts as unchanged.
    /// </summary>
    public void PrepareEdit()
    {
        EditFirstName = FirstName; EditLastName = LastName;
        EditErrorKey = null; EditSaving = false;
    }

    public async Task<bool> SaveProfileAsync()
    {
        var user = _profileService.CurrentUser; if (user == null) return false;
        // While EditSaving is true, CanSaveEdit is false, which blocks repeat saves; the finally
        // block clears it even if UpdateAsync throws.
        EditErrorKey = null; EditSaving = true;
        try
        {
            // The username comes from the stored user first, then from the displayed UserName, and
            // finally falls back to an empty string.
            var username = user.UserName ?? UserName ?? string.Empty;
            var result = await _userService.UpdateAsync(user.Id,
                new UpdateUserRequest(username, EditFirstName.Trim(), EditLastName.Trim()));
            if (result is { IsSuccess: true, Data: not null })
            {
                // The existing organization slug is passed back unchanged, and LoadFromState then
                // refreshes the names and Initials from the stored user.
                _profileService.SetUser(result.Data, _profileService.OrganizationSlug, null);
                LoadFromState();
                return true;
            }
            // A failed result and a successful one with null Data both end here with the generic
            // key.
            EditErrorKey = "profile.errorGeneric";
            return false;
        }
        finally { EditSaving = false; }
    }

    // ── Change password ───────────────────────────────────────────
    public bool CanSavePassword =>
        !PwSaving && !string.IsNullOrWhiteSpace(CurrentPw) &&
        !string.IsNullOrWhiteSpace(NewPw) && !string.IsNullOrWhiteSpace(ConfirmPw);

    public void PreparePassword()
    {
        CurrentPw = ""; NewPw = ""; ConfirmPw = "";
        PwErrorKey = null; PwSaving = false;
    }

    public async Task<bool> SavePasswordAsync()
    {
        PwErrorKey = null;
        // The ordinal comparison runs before the user lookup and before PwSaving is set, so a
        // mismatch sends no request.
        if (NewPw != ConfirmPw) { PwErrorKey = "profile.passwordMismatch"; return false; }
        var user = _profileService.CurrentUser; if (user == null) return false;
        PwSaving = true;
        try
        {
            var result = await _userService.ChangePasswordAsync(user.Id,
                new ChangePasswordRequest(CurrentPw, NewPw));
            // The password fields are not cleared on success; PreparePassword clears them before
            // the form is used again.
            if (result.IsSuccess) return true;
            PwErrorKey = "profile.errorGeneric";
            return false;
        }
        finally { PwSaving = false; }
    }

    // ── Change PIN ────────────────────────────────────────────────
    public bool CanSavePin =>
        !PinSaving && Pin.Length == 4 && PinConfirm.Length == 4;

    public void PreparePin()
    {
        Pin = ""; PinConfirm = ""; PinErrorKey = null; PinSaving = false;
    }

    public async Task<bool> SavePinAsync()
    {
        PinErrorKey = null;
        // CanSavePin checks only length, so "12a4" enables saving but fails here with pinInvalid;
        // char.IsDigit also accepts non-ASCII decimal digits.
        if (Pin.Length != 4 || !Pin.All(char.IsDigit)) { PinErrorKey = "profile.pinInvalid"; return false; }
        if (Pin != PinConfirm)                         { PinErrorKey = "profile.pinMismatch"; return false; }
        PinSaving = true;
        try
        {
            // Unlike the other saves, this request carries no user id and needs no current user.
            var result = await _userService.SetPinAsync(new SetPinRequest(Pin));
            if (result.IsSuccess)
            {
                _profileService.SetHasPin(true);
                return true;
            }
            PinErrorKey = "profile.errorGeneric";
            return false;
        }
        finally { PinSaving = false; }
    }

    // ── Helpers ───────────────────────────────────────────────────
    private static string ComputeInitials(string? first, string? last)
    {
        // Only the first character of each name is upper-cased, so "ada" and "lovelace" give "AL",
        // and an empty name adds nothing.
        var i = string.IsNullOrEmpty(first) ? "" : first[0].ToString().ToUpper();
        var l = string.IsNullOrEmpty(last)  ? "" : last[0].ToString().ToUpper();
        return i + l;
    }
}
