using DraneTro.Contracts.Common;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Mobile.ViewModels.Shell.Workspace;

/// <summary>
/// What the signed-in user may see on the workspace board, from their permissions and the
/// organisation's modules. Read afresh on every entry and refresh, since either can change during
/// the session.
/// </summary>
/// <param name="HasOrderData">May read orders at all; without it the board has nothing to show.</param>
/// <param name="ShowKitchen">The kitchen module is on and the user sees kitchen orders.</param>
/// <param name="CanChooseScope">May switch between their own orders and the whole venue's.</param>
/// <param name="ShowToCollect">Takes payments, so what is still owed matters to them.</param>
/// <param name="CanSeeVenueSales">May see the venue's takings, not only their own.</param>
public readonly record struct WorkspaceAccess(
    bool HasOrderData,
    bool ShowKitchen,
    bool CanChooseScope,
    bool ShowToCollect,
    bool CanSeeVenueSales)
{
    /// <summary>The user's own takings are always theirs to see; the venue's need the reports right.</summary>
    public bool ShowSales(WorkspaceScope scope) => HasOrderData && (scope == WorkspaceScope.Mine || CanSeeVenueSales);

    /// <summary>Whether the sales tile counts the whole venue for this scope.</summary>
    public bool IsVenueSales(WorkspaceScope scope) => scope == WorkspaceScope.All && CanSeeVenueSales;

    public static WorkspaceAccess For(IProfileService profile, ModuleService modules)
    {
        var orders = profile.HasPermission(Permission.ViewOrders);
        var reports = profile.HasPermission(Permission.ViewReports) || profile.HasPermission(Permission.ViewSalesAnalytics);
        return new WorkspaceAccess(
            HasOrderData: orders,
            ShowKitchen: orders && modules.IsKdsEnabled && profile.HasPermission(Permission.ViewKitchenOrders),
            CanChooseScope: orders && reports,
            ShowToCollect: orders && profile.HasPermission(Permission.ProcessPayment),
            CanSeeVenueSales: reports);
    }
}
