using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.VirtualRegister;

/// <summary>The virtual register shell view.</summary>
public interface IVirtualRegisterView : IBaseShellView;
