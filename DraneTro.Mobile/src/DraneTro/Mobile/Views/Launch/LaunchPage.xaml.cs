/*
 * Launch page bound to LaunchViewModel; its constructor only loads the XAML layout.
 */
using DraneTro.Mobile.ViewModels.Launch;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Launch;

public partial class LaunchPage : BasePage<LaunchViewModel>, ILaunchPage
{
    public LaunchPage()
    {
        InitializeComponent();
    }
}
