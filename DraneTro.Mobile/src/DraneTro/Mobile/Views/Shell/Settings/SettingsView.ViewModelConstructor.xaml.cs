/*
 * Builds the settings view around a supplied view model, passed to the shared shell base view.
 */
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.Settings;

public partial class SettingsView : BaseShellView<SettingsViewModel>, ISettingsView
{
    /// <summary>
    /// The base constructor receives the view model before InitializeComponent loads the markup.
    /// </summary>
    public SettingsView(SettingsViewModel viewModel) : base(viewModel) { InitializeComponent(); }
}
