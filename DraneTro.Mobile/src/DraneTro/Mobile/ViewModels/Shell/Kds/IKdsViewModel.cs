using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Shell.Kds;

/// <summary>The kitchen display view model.</summary>
public interface IKdsViewModel : IBaseShellViewModel;
