using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.RegisterConfiguration;

/// <summary>The register configuration shell view.</summary>
public interface IRegisterConfigurationView : IBaseShellView;
