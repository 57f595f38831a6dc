namespace DraneTro.Contracts.Identity;

/// <summary>
/// Well-known setting keys backing the <see cref="Module"/> licence toggles. Each module maps to a
/// <c>module.&lt;slug&gt;</c> setting. A key that is absent, or that holds any value other than the
/// string "false", leaves the module enabled. Switching a module off stores <c>"false"</c>.
/// Planning, payroll, work shifts and staff management all resolve to the same staff module.
/// </summary>
public static class ModuleSettingKeys
{
    /// <summary>Shared prefix for every module flag setting.</summary>
    public const string Prefix = "module.";

    /// <summary>
    /// Each key is the prefix plus a lowercase slug; ForKey matches these exact strings, so
    /// renaming a value orphans any setting already stored under the old key.
    /// </summary>
    public const string Orders = Prefix + "orders";
    /// <summary>
    /// Maps to Module.KDS in ForKey.
    /// </summary>
    public const string Kds = Prefix + "kds";

    /// <summary>Table management; resolves to the same module as <see cref="Tables"/>.</summary>
    public const string Reservation = Prefix + "reservation";

    // Legacy key for table management; resolves to the same module as Reservation.
    public const string Tables = Prefix + "tables";

    /// <summary>
    /// Qualified with the class name inside All and ForKey, where the bare name could also bind to
    /// a same-named member such as a Module value.
    /// </summary>
    public const string Reports = Prefix + "reports";
    public const string Inventory = Prefix + "inventory";
    /// <summary>
    /// Staff, WorkShifts, Payroll and Planning all resolve to Module.Staff, so
    /// KeysFor(Module.Staff) returns all four.
    /// </summary>
    public const string Staff = Prefix + "staff";
    public const string WorkShifts = Prefix + "workshifts";
    public const string Payroll = Prefix + "payroll";
    public const string Planning = Prefix + "planning";
    /// <summary>
    /// Every key in All must have a ForKey case; KeysFor only returns keys that ForKey maps to a
    /// module.
    /// </summary>
    public const string Discounts = Prefix + "discounts";
    public const string AiTools = Prefix + "aitools";
    public const string Crm = Prefix + "crm";
    /// <summary>
    /// Qualified the same way in All and ForKey to keep it from binding to another member named
    /// Delivery.
    /// </summary>
    public const string Delivery = Prefix + "delivery";
    public const string Invoicing = Prefix + "invoicing";

    /// <summary>Online ordering module flag.</summary>
    public const string OnlineOrdering = Prefix + "onlineordering";

    /// <summary>Every well-known flag key, for enumeration.</summary>
    public static readonly IReadOnlyList<string> All =
    [
        Orders, Kds, Reservation, Tables, ModuleSettingKeys.Reports, ModuleSettingKeys.Inventory, Staff, WorkShifts, Payroll, Planning, Discounts, AiTools, Crm,
        ModuleSettingKeys.Delivery, Invoicing, OnlineOrdering,
    ];

    /// <summary>Maps a <c>module.x</c> flag key onto its <see cref="Module"/> bit; <c>null</c> for keys
    /// that aren't module switches. Planning and staff-management share one module, so all four flags
    /// resolve to <see cref="Module.Staff"/>.</summary>
    public static Module? ForKey(string key) => key switch
    {
        Orders => Module.Orders,
        Kds => Module.KDS,
        Tables or Reservation => Module.TMS,
        ModuleSettingKeys.Reports => Module.Reports,
        ModuleSettingKeys.Inventory => Module.Inventory,
        Staff or WorkShifts or Payroll or Planning => Module.Staff,
        Discounts => Module.Discounts,
        AiTools => Module.AiTools,
        Crm => Module.Crm,
        ModuleSettingKeys.Delivery => Module.Delivery,
        Invoicing => Module.Invoicing,
        ModuleSettingKeys.OnlineOrdering => Module.OnlineOrdering,
        _ => null,
    };

    /// <summary>The flag keys covered by a module set.</summary>
    public static IReadOnlyList<string> KeysFor(Module modules) =>
        All.Where(k => ForKey(k) is { } m && modules.HasFlag(m)).ToList();

    /// <summary>Whether a stored flag value enables its module — every key is on unless switched off.</summary>
    public static bool IsEnabling(string? value) => !string.Equals(value, "false", StringComparison.OrdinalIgnoreCase);
}
