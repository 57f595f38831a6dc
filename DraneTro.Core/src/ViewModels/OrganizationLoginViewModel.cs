/*
 * Signs a user in to an organization. LoadOrganizationAsync first looks up the organization by
 * slug, retrying when the call throws. LoginAsync then sends the slug, login and password and
 * stores the returned user and tokens. The UI reads the observable properties, and IsLoggedIn
 * follows User.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Identity;

namespace DraneTro.Core.ViewModels;

public partial class OrganizationLoginViewModel : ObservableObject
{
    private readonly AuthService _authService;
    private readonly OrganizationService _organizationService;

    [ObservableProperty] private string? _slug = "";
    [ObservableProperty] private string? _login = "";
    [ObservableProperty] private string? _password = "";

    [ObservableProperty] private bool _isLoading;
    [ObservableProperty] private bool _isLoadingOrganization;
    [ObservableProperty] private string? _errorMessage;

    /// <summary>
    /// IsLoggedIn is computed from User, so this attribute raises its change notification each time
    /// User is set.
    /// </summary>
    [ObservableProperty][NotifyPropertyChangedFor(nameof(IsLoggedIn))] private UserDto? _user;
    [ObservableProperty] private string? _accessToken;
    [ObservableProperty] private string? _refreshToken;
    [ObservableProperty] private DateTime _expiresAt;

    [ObservableProperty] private OrganizationDto? _organization;
    [ObservableProperty] private bool _organizationNotFound;
    [ObservableProperty] private bool _isNetworkError;

    public OrganizationLoginViewModel(
        AuthService authService,
        OrganizationService organizationService)
    {
        _authService = authService;
        _organizationService = organizationService;
    }

    public bool IsLoggedIn => User != null;

    public void ClearError()
    {
        ErrorMessage = null;
    }

    public async Task LoadOrganizationAsync(string slug)
    {
        Slug = slug;
        OrganizationNotFound = false;
        IsNetworkError = false;
        Organization = null;
        IsLoadingOrganization = true;

        // Gives up to three attempts, counted 0, 1 and 2. Only a thrown exception retries. A
        // non-success result sets OrganizationNotFound and stops at once. After a throw the code
        // waits 500 ms, then 1000 ms, and a third throw sets IsNetworkError.
        for (var attempt = 0; attempt <= 2; attempt++)
        {
            try
            {
                var result = await _organizationService.GetBySlugAsync(slug);
                if (result.IsSuccess)
                {
                    Organization = result.Data;
                    break;
                }
                OrganizationNotFound = true;
                break;
            }
            catch
            {
                if (attempt < 2) await Task.Delay(500 * (attempt + 1));
                else IsNetworkError = true;
            }
        }

        IsLoadingOrganization = false;
    }

    public async Task LoginAsync()
    {
        ErrorMessage = null;
        // User and AccessToken are cleared before the request, so IsLoggedIn reads false until a
        // new login succeeds.
        User = null;
        AccessToken = null;

        IsLoading = true;
        try
        {
            // The null-forgiving operators only silence nullability warnings. A null Slug, Login
            // or Password still goes into the request as null.
            var request = new LoginRequest(
                OrganizationSlug: Slug!,
                Login: Login!,
                Password: Password!,
                Pin: null,
                StaffId: null);

            var result = await _authService.LoginAsync(request);

            if (result.IsSuccess)
            {
                User = result.Data!.User;
                AccessToken = result.Data.AccessToken;
                RefreshToken = result.Data.RefreshToken;
                ExpiresAt = result.Data.ExpiresAt;
            }
            else
            {
                // Falls back to a fixed message when the service gives no error text.
                ErrorMessage = result.ErrorMessage ?? "Login failed.";
            }
        }
        finally
        {
            // Resets IsLoading even when the auth call throws. The exception still reaches the
            // caller.
            IsLoading = false;
        }
    }
}
