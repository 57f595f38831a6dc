/*
 * Constructs the sign-up page, a BasePage over SignUpHostViewModel that also implements
 * ISignUpPage.
 */
using DraneTro.Api.SignUp;
using DraneTro.Core.Auth.LoginLookup;
using DraneTro.Mobile.ViewModels.Auth.SignUp;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Auth.SignUp;

public partial class SignUpPage : BasePage<SignUpHostViewModel>, ISignUpPage
{
	public SignUpPage()
	{
		// Loads the page's XAML-defined controls; they stay unset until this runs.
		InitializeComponent();
	}
}
