/*
 * MAUI page code-behind that only loads its XAML layout on construction.
 */
using Microsoft.Maui.Controls;
using DraneTro.Mobile.ViewModels.Auth.SlugLogin;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Auth.SlugLogin;

public partial class SlugLoginPage : BasePage<SlugLoginViewModel>, ISlugLoginPage
{
    public SlugLoginPage()
    {
        // Builds the XAML-declared controls; named elements stay null until this runs.
        InitializeComponent();
    }
}
