using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Shell.Settings;

/// <summary>The settings view model.</summary>
public interface ISettingsViewModel : IBaseShellViewModel;
