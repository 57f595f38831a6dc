using DraneTro.Mobile.ViewModels.Base;

namespace DraneTro.Mobile.ViewModels.Shell.Workspace;

/// <summary>The workspace (dashboard) view model.</summary>
public interface IWorkspaceViewModel : IBaseShellViewModel;
