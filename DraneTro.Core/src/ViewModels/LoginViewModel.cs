/*
 * Holds the organization slug typed at login and checks it against the organization service,
 * exposing loading and error state for binding.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;

namespace DraneTro.Core.ViewModels;

public partial class LoginViewModel : ObservableObject
{
    private readonly OrganizationService _organizationService;

    public LoginViewModel(OrganizationService organizationService)
    {
        _organizationService = organizationService;
    }

    [ObservableProperty, NotifyPropertyChangedFor(nameof(HasInput))]
    private string _slug = "";

    [ObservableProperty]
    private bool _isLoading;

    [ObservableProperty]
    private string? _errorMessage;

    public bool HasInput => !string.IsNullOrWhiteSpace(Slug);

    public void ClearError() => ErrorMessage = null;

    /// <summary>Validates the typed slug with the backend; true when it names a real organization.</summary>
    public async Task<bool> CheckOrganizationAsync()
    {
        // Cleared first so an earlier message doesn't linger while a new check runs.
        ErrorMessage = null;
        IsLoading = true;
        try
        {
            // Trimmed so stray surrounding spaces don't make a valid slug fail.
            var result = await _organizationService.GetBySlugAsync(Slug.Trim());
            if (result.IsSuccess)
            {
                return true;
            }
            ErrorMessage = "Organization not found.";
            return false;
        }
        catch
        {
            // Any exception is reported with the same not-found message as a failed lookup.
            ErrorMessage = "Organization not found.";
            return false;
        }
        finally
        {
            IsLoading = false;
        }
    }
}
