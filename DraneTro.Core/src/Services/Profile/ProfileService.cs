/*
 * Holds the signed-in user and organization slug, leaves token storage to the token provider, and
 * raises StateChanged after each state change so listeners can refresh.
 */
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Lib.Services;

namespace DraneTro.Core.Services.Profile;

public class ProfileService : IProfileService
{
    private readonly ITokenProvider _tokenProvider;

    public ProfileService(ITokenProvider tokenProvider) => _tokenProvider = tokenProvider;

    public string OrganizationSlug { get; set; } = string.Empty;
    public UserDto? CurrentUser { get; private set; }
    public bool IsLoggedIn => CurrentUser != null;
    public string? AccessToken => _tokenProvider.GetAccessToken();

    public event Action? StateChanged;

    public void SetUser(UserDto user, string organizationSlug, string? accessToken = null)
    {
        CurrentUser = user;
        OrganizationSlug = organizationSlug;
        // A null token leaves the stored token untouched, so the user can be replaced without
        // changing the session token.
        if (accessToken != null)
            _tokenProvider.SetAccessToken(accessToken);
        StateChanged?.Invoke();
    }

    public void SetHasPin(bool hasPin)
    {
        // Returns early when nobody is signed in or the flag already matches, so listeners are not
        // notified of a non-change.
        if (CurrentUser is null || CurrentUser.HasPin == hasPin) return;
        CurrentUser = CurrentUser with { HasPin = hasPin };
        StateChanged?.Invoke();
    }

    public void Lock()
    {
        CurrentUser = null;
        _tokenProvider.ClearTokens();
        // The slug is kept, so a PIN switch keeps its slug-keyed cached data.
        StateChanged?.Invoke();
    }

    public void Logout()
    {
        CurrentUser = null;
        OrganizationSlug = string.Empty;
        _tokenProvider.ClearTokens();
        StateChanged?.Invoke();
    }

    public bool HasPermission(Permission permission)
    {
        // Reads CurrentUser once so both checks below use the same user.
        var user = CurrentUser;
        if (user == null) return false;
        // A user with no permission flags and a fixed role (master admin or owner) is granted every
        // permission.
        if (user.Permissions == Permission.None && user.RoleLevel <= RoleLevels.Owner) return true;
        // Every requested bit must be held; asking for two combined flags when only one is granted
        // returns false.
        return (user.Permissions & permission) == permission;
    }
}
