using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;
using DraneTro.Contracts.Common;

namespace DraneTro.Core.Services.OnlineOrdering;

/// <summary>
/// Who sees Online Ordering in the menu, and who the warning is for. Taken from
/// config and from the permissions they already have, so we do not invent roles.
/// </summary>
public sealed class OnlineOrderingAccess
{
    /// <summary>
    /// Each property reads the profile and module state anew, so nothing here needs clearing when
    /// the user changes.
    /// </summary>
    private readonly IProfileService _profile;
    private readonly ModuleService _modules;

    /// <summary>
    /// Permissions are read on every property access rather than stored here, so a change of user
    /// or of permissions shows up at once without a new instance.
    /// </summary>
    public OnlineOrderingAccess(IProfileService profile, ModuleService modules)
    {
        _profile = profile;
        _modules = modules;
    }

    /// <summary>May work the queue. TAKE_ORDERS is the rider's.</summary>
    public bool CanWorkQueue =>
        _profile.HasPermission(Permission.ManageOnlineOrders)
        || _profile.HasPermission(Permission.DeliverOnlineOrders);

    /// <summary>
    /// Can work it but cannot receive. A rider's own license covers delivery;
    /// someone who can receive orders on the till does not pass that on.
    /// </summary>
    public bool IsCourierOnly =>
        !_profile.HasPermission(Permission.ManageOnlineOrders)
        && _profile.HasPermission(Permission.DeliverOnlineOrders);

    /// <summary>May switch it off.</summary>
    public bool CanConfigure =>
        _profile.HasPermission(Permission.ManageOnlineOrdering);

    /// <summary>
    /// May take an order themselves (manual Accept). Needs the module on and the
    /// permission to receive online orders.
    /// </summary>
    public bool CanAcceptOrders =>
        _modules.IsOnlineOrderingEnabled
        && _profile.HasPermission(Permission.ManageOnlineOrders);

    /// <summary>Whether to put Online Ordering in the menu at all.</summary>
    public bool IsVisible =>
        _modules.IsOnlineOrderingEnabled && (CanWorkQueue || CanConfigure);

    /// <summary>Whether the screen reads the queue, and so polls and flashes.</summary>
    public bool ReadsBadge => _modules.IsOnlineOrderingEnabled && CanWorkQueue;
}
