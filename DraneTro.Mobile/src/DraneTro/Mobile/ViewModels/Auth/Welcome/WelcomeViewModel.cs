// Overview: Presentation module.
// Responsibilities: Implements the presentation logic for WelcomeViewModel while preserving the existing public contract.
// Boundaries: UI classes should keep Shell and navigation tokens separate from framework types.

using CommunityToolkit.Mvvm.Input;
using DraneTro.Mobile.ViewModels.Base;
using DraneTro.Mobile.Views.Auth.Welcome;
using System.Threading.Tasks;

namespace DraneTro.Mobile.ViewModels.Auth.Welcome
{
    /// <summary>
    /// MVVM state and commands for the Welcome screen.
    /// Presentation only – no platform or database types.
    /// </summary>
    public partial class WelcomeViewModel : BaseViewModel, IWelcomeViewModel
    {
        public WelcomeViewModel(IWelcomePage welcomePage)
            : base(welcomePage)
        {
        }

        /// <summary>
        /// Welcome offers two entry points; both hand navigation to the shared coordinator rather
        /// than navigating from the view model.
        /// </summary>
        [RelayCommand]
        private Task SignUp() => Coordinator.Instance.OpenSignUpAsync();

        /// <summary>
        /// Logging in starts at the organization slug screen, not a credentials form.
        /// </summary>
        [RelayCommand]
        private Task LogIn() => Coordinator.Instance.OpenSlugLoginAsync();
    }
}
