using DraneTro.Mobile.Views.Shell.Workspace;

namespace DraneTro.Mobile.ViewModels.Shell.Workspace;

public partial class WorkspaceViewModel
{
    public WorkspaceViewModel(IWorkspaceView view) : base(view)
    {
    }

    /// <summary>
    /// Reads what the user may see, and raises the board's access-bound properties when that
    /// changed. Until the user picks a scope, one who may choose starts on the venue and any other
    /// user stays on their own orders.
    /// </summary>
    private void ApplyAccess()
    {
        var access = WorkspaceAccess.For(Auth, Modules);
        if (_accessApplied && access == _access)
        {
            return;
        }

        _access = access;
        _accessApplied = true;
        if (!access.CanChooseScope)
        {
            Scope = WorkspaceScope.Mine;
        }
        else if (!_scopeChosen)
        {
            Scope = WorkspaceScope.All;
        }

        OnPropertyChanged(nameof(HasOrderData));
        OnPropertyChanged(nameof(HasNoOrderData));
        OnPropertyChanged(nameof(ShowKitchen));
        OnPropertyChanged(nameof(CanChooseScope));
        OnPropertyChanged(nameof(HasHeaderActions));
        OnPropertyChanged(nameof(ShowToCollect));
        OnPropertyChanged(nameof(ShowSales));
        OnPropertyChanged(nameof(HasSecondary));
    }
}
