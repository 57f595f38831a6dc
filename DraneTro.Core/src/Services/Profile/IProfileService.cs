using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;

namespace DraneTro.Core.Services.Profile;

/// <summary>
/// The signed-in user and organization of this app, shared by every screen.
/// </summary>
public interface IProfileService
{
    string OrganizationSlug { get; set; }
    UserDto? CurrentUser { get; }
    bool IsLoggedIn { get; }
    string? AccessToken { get; }

    /// <summary>Fires when the user, the organization or the PIN flag changes.</summary>
    event Action? StateChanged;

    void SetUser(UserDto user, string organizationSlug, string? accessToken = null);
    void SetHasPin(bool hasPin);
    void Lock();
    void Logout();
    bool HasPermission(Permission permission);
}
