/*
 * Central key names for values kept in persistent storage, so that readers and writers use
 * identical strings.
 */
namespace DraneTro.Lib.Services;

public static class StorageKeys
{
    /// <summary>
    /// Storage holds the string values, not the constant names. Changing a value leaves any data
    /// saved under the old string unread.
    /// </summary>
    public const string OrganizationSlug = "organization_slug";
    public const string OrganizationName = "organization_name";
    public const string OrganizationLogoUrl = "organization_logo_url";
    public const string AppTheme = "app_theme";
    public const string DeviceId = "po_device_id";
    public const string CatalogCache = "po_catalog";
    public const string MenuViewMode = "orders.menu.viewMode";
    public const string SidebarCollapsed = "sidebar_collapsed";
    public const string AppLanguage = "app_language";
    public const string OrderDraft = "po_order_draft";
    /// <summary>
    /// The suffix is part of the stored key, so these entries are separate from the one under the
    /// plain OrderDraft key.
    /// </summary>
    public const string OrderDraftsByUser = "po_order_drafts_by_user_v1";
    public const string OrderDraftOrphans = "po_order_draft_orphans_v1";
    public const string DeviceAutoLockEnabled = "device_autolock_enabled";
    public const string DeviceAutoLockMode = "device_autolock_mode";
    public const string DeviceAutoLockTimeout = "device_autolock_timeout";
    public const string LockOnBackground = "device_lock_on_background";
    public const string BiometricUnlockStaffId = "device_biometric_staff";
    public const string SettingsCache = "po_settings";
    public const string AutonomousPrintSettings = "po_print_autonomous";
    public const string PrintTargetCache = "po_print_targets";
    public const string PrintLayoutCache = "po_print_layout";
    /// <summary>
    /// A separate entry from AppLanguage; the two keys do not share a value.
    /// </summary>
    public const string UserLanguage = "po_user_language";
    public const string PrintAgentRole = "po_print_agent_role";
    /// <summary>
    /// The day and the sequence are stored under separate keys, so writing one does not update the
    /// other.
    /// </summary>
    public const string LocalOrderNumberDay = "po_local_order_day";
    public const string LocalOrderNumberSeq = "po_local_order_seq";
}
