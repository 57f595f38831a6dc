using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Shell.VirtualRegister;

/// <summary>The virtual register view model.</summary>
public interface IVirtualRegisterViewModel : IBaseShellViewModel;
