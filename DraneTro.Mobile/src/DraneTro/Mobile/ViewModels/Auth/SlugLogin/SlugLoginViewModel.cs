// Overview: Presentation module.
// Responsibilities: Implements the presentation logic for SlugLoginViewModel while preserving the existing public contract.
// Boundaries: UI classes should keep Shell and navigation tokens separate from framework types.

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Core.Services.Auth;
using DraneTro.Lib.Extensions;
using DraneTro.Mobile.ViewModels.Base;
using DraneTro.Mobile.Views.Auth.SlugLogin;
using System.ComponentModel;
using System.Threading.Tasks;

namespace DraneTro.Mobile.ViewModels.Auth.SlugLogin
{
    /// <summary>
    /// Presentation logic for the organization slug screen.
    /// </summary>
    public partial class SlugLoginViewModel : BaseViewModel, ISlugLoginViewModel
    {
        private readonly IAuthenticationService _authenticationService;

        /// <summary>
        /// Each change re-checks whether OpenSlugLoginCommand can run, so the button stays disabled
        /// while the slug is blank or only whitespace.
        /// </summary>
        [ObservableProperty]
        [NotifyCanExecuteChangedFor(nameof(OpenSlugLoginCommand))]
        private string _slug;

        /// <summary>
        /// State picks which of the three panels is shown, and each change also raises
        /// notifications for the IsForm, IsNotFound and IsNetworkError flags.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(IsForm))]
        [NotifyPropertyChangedFor(nameof(IsNotFound))]
        [NotifyPropertyChangedFor(nameof(IsNetworkError))]
        private SlugLoginState _state;

        public SlugLoginViewModel(ISlugLoginPage slugLoginPage, IAuthenticationService authenticationService)
            : base(slugLoginPage)
        {
            _authenticationService = authenticationService;
            // Starting from an empty string keeps Slug non-null for LoadDataAsync and
            // CanOpenSlugLogin.
            Slug = string.Empty;
        }

        public bool IsForm => State == SlugLoginState.Form;
        public bool IsNotFound => State == SlugLoginState.NotFound;
        public bool IsNetworkError => State == SlugLoginState.NetworkError;

        public override Task LoadDataAsync()
        {
            // The saved organization slug is filled in only when the field is empty, so a value
            // the user already typed is kept.
            if (Slug.IsEmpty())
            {
                Slug = _authenticationService.SavedOrganizationSlug ?? string.Empty;
            }

            return Task.CompletedTask;
        }

        private bool CanOpenSlugLogin() => !string.IsNullOrWhiteSpace(Slug);

        [RelayCommand(CanExecute = nameof(CanOpenSlugLogin))]
        private async Task OpenSlugLogin()
        {
            // This stops a second lookup from starting while one is still pending, for example
            // when Retry is tapped during a request.
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                var lookup = await _authenticationService.LoadOrganizationAsync(Slug.Trim());
                // Navigation happens only when a lookup result came back, succeeded and carries an
                // organization.
                if (lookup is not null
                    && lookup.IsSuccess
                    && lookup.Organization != null)
                {
                    await Coordinator.Instance.OrganizationResolvedAsync(lookup.Organization);
                }
                else
                {
                    // A null result or any outcome other than NetworkError shows the not-found
                    // panel.
                    State = lookup?.Outcome == AuthOutcome.NetworkError
                        ? SlugLoginState.NetworkError
                        : SlugLoginState.NotFound;
                }
            }
            finally
            {
                // Clearing IsBusy in finally re-enables both commands even if the lookup or the
                // navigation throws.
                IsBusy = false;
            }
        }

        [RelayCommand]
        private async Task Retry()
        {
            // The form panel is shown again while the lookup repeats, and a new failure sets the
            // error state again.
            State = SlugLoginState.Form;
            await OpenSlugLogin();
        }

        [RelayCommand]
        private void BackToForm() => State = SlugLoginState.Form;

        private bool CanSignUp() => !IsBusy;

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // SignUpCommand can run only when IsBusy is false, so its enabled state is refreshed
            // each time IsBusy changes.
            if (e.PropertyName == nameof(IsBusy))
                SignUpCommand.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// Editing the slug after a failed lookup clears the error panel and goes back to the form.
        /// </summary>
        partial void OnSlugChanged(string value) => State = SlugLoginState.Form;

        [RelayCommand(CanExecute = nameof(CanSignUp))]
        private Task SignUp() => Coordinator.Instance.OpenSignUpAsync();
    }
}
