using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using DraneTro.Core.ViewModels;
using DraneTro.Mobile.Converters.General;
using DraneTro.Mobile.Styles;
using DraneTro.Mobile.ViewModels.Auth.SignUp;
using DraneTro.Mobile.Views.Base;
using M3Color = Microsoft.Maui.Graphics.Color;

namespace DraneTro.Mobile.Views.Auth.SignUp
{
    public partial class SignUpPage : BasePage<SignUpHostViewModel>, ISignUpPage
    {
    }
}
