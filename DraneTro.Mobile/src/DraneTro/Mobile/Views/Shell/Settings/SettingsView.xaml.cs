/*
 * Code-behind for a shell view tied to SettingsViewModel; it sets KeepsInHost to true and loads
 * its XAML when constructed.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.Settings;

public partial class SettingsView : BaseShellView<SettingsViewModel>, ISettingsView
{
    protected override bool KeepsInHost => true;

    public SettingsView()
    {
        // Builds the XAML-declared content, so named elements from the markup are null until this
        // call runs.
        InitializeComponent();
    }
}
