using DraneTro.Mobile.CodeBehind.Converters;
using DraneTro.Mobile.Constants;
using DraneTro.Mobile.Controls.CollapsibleCard;
using DraneTro.Mobile.Controls.SelectDropdown;
using DraneTro.Mobile.Controls.ToggleSwitch;
using DraneTro.Mobile.Models;
using DraneTro.Mobile.Resources;
using DraneTro.Mobile.Services.Printing;
using DraneTro.Mobile.ViewModels.Printing.Models;
using DraneTro.Mobile.ViewModels.Shell.Settings;
using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.Settings;

public partial class SettingsView : BaseShellView<SettingsViewModel>, ISettingsView
{
}
