using DraneTro.Core.Services.Auth;
using DraneTro.Lib.Extensions;
using DraneTro.Mobile.ViewModels.Base;
using DraneTro.Mobile.Views.Launch;

namespace DraneTro.Mobile.ViewModels.Launch;

/// <summary>
/// The boot screen's ViewModel, and not much more.
///
/// Its <see cref="BaseViewModel.LoadDataAsync"/> is one decision: resume a
/// stored session, fall back to the organization picker, or — offline, with a
/// remembered organization — leave the decision to
/// <see cref="IAuthenticationService.PrepareOfflineStartAsync"/>.
/// </summary>
public class LaunchViewModel : BaseViewModel, ILaunchViewModel
{
    private readonly IAuthenticationService _authenticationService;

    public LaunchViewModel(ILaunchPage launchPage, IAuthenticationService authenticationService)
        : base(launchPage)
    {
        _authenticationService = authenticationService;
    }

    public override async Task LoadDataAsync()
    {
        // A restored session outranks everything else: no organization lookup runs when one is
        // found.
        string? restored = await _authenticationService.RestoreSessionAsync();
        if (restored is not null)
        {
            await Coordinator.Instance.ResumeStoredSessionAsync(restored);
            return;
        }

        // An empty slug skips the lookup and the offline path, and goes straight to the picker.
        string orgSlug = _authenticationService.SavedOrganizationSlug;
        if (orgSlug.IsNotEmpty())
        {
            Core.Services.Auth.OrganizationLookup lookup =
                await _authenticationService.LoadOrganizationAsync(orgSlug);

            // Success alone is not enough; a success with no organization falls through like a
            // failure.
            if (lookup is { IsSuccess: true, Organization: not null })
            {
                await Coordinator.Instance.OrganizationResolvedAsync(lookup.Organization);
                return;
            }

            // The slug answered, and no longer exists — the remembered org was
            // taken down or its name changed. Retrying it could only ever
            // replay the same stale answer, so send the user on to the picker
            // instead. Every other outcome merely failed to reach the server
            // and says nothing about the slug's validity, so the remembered
            // org is kept as-is.
            if (lookup.Outcome == AuthOutcome.NotFound)
                _authenticationService.ForgetOrganization();

            // Started offline, with a remembered organization — provided the
            // authentication service allows an offline start, the user lands
            // on the login screen. Never the normal path: online launches keep
            // the organization picker.
            bool offline = lookup.Outcome == AuthOutcome.NetworkError;
            // Only an Offline outcome asks the service; every other failure keeps offline false.
            if (offline) offline = await _authenticationService.PrepareOfflineStartAsync();

            if (offline)
            {
                await Coordinator.Instance.OfflineStartAsync();
                return;
            }
        }

        // Reached on no saved slug, on a failed lookup that is not offline, or when the offline
        // start is refused.
        await Coordinator.Instance.StartAuthenticationAsync();
    }
}
