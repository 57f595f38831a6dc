/*
 * Welcome screen code-behind, typed to its view model through the generic base page.
 */
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Auth.Welcome
{
    public partial class WelcomePage : BasePage<ViewModels.Auth.Welcome.WelcomeViewModel>, IWelcomePage
    {
        public WelcomePage()
        {
            // Builds the controls declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
