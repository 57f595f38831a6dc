using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.Settings;

/// <summary>The settings shell view.</summary>
public interface ISettingsView : IBaseShellView;
