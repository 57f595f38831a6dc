namespace DraneTro.Mobile.ViewModels.Shell.Workspace;

/// <summary>Whose orders the workspace board counts: the signed-in user's, or the whole venue's.</summary>
public enum WorkspaceScope
{
    Mine,
    All
}
