using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration;

/// <summary>The register configuration view model.</summary>
public interface IRegisterConfigurationViewModel : IBaseShellViewModel;
