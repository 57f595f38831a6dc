using DraneTro.Mobile.Views.Base;

namespace DraneTro.Mobile.Views.Shell.Workspace;

/// <summary>The workspace (dashboard) shell view.</summary>
public interface IWorkspaceView : IBaseShellView;
