using CommunityToolkit.Maui.Views;
using DraneTro.Mobile.Views.Base;
using DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration;

namespace DraneTro.Mobile.Views.Shell.RegisterConfiguration
{
    public partial class RegisterConfigurationView : BaseShellView<RegisterConfigurationViewModel>, IRegisterConfigurationView
    {
        /// <summary>
        /// Parameterless constructor; the view model type comes from the BaseShellView generic
        /// argument, not from a parameter.
        /// </summary>
        public RegisterConfigurationView()
        {
            // Loads the XAML layout; named elements are null until this call returns.
            InitializeComponent();
        }
    }
}
