using DraneTro.Mobile.ViewModels.Shell.VirtualRegister;

namespace DraneTro.Mobile.Views.Shell.VirtualRegister;

/// <summary>
/// Virtual register screen (checks tab). Inside shell via <see cref="Views.Base.BaseShellView"/>.
/// </summary>
[Microsoft.Maui.Controls.Xaml.XamlCompilation(Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
public partial class VirtualRegisterView : DraneTro.Mobile.Views.Base.BaseShellView<VirtualRegisterViewModel>, IVirtualRegisterView
{
    public VirtualRegisterView()
    {
        // Must run first to build the XAML-defined controls.
        InitializeComponent();
        // Each group's card comes from CreateOrderGroupItemView (VirtualRegisterView.xsg.cs).
        BindableLayout.SetItemTemplate(GroupList, new DataTemplate(CreateOrderGroupItemView));
    }

    /// <summary>
    /// Keeps this view alive in the shell host when the user switches away, so its loaded checks
    /// and filter state survive returning.
    /// </summary>
    protected override bool KeepsInHost => true;
}
