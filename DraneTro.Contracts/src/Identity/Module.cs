/*
 * Module flags, one bit each from Catalog (1) to OnlineOrdering (8192); All is 16383, and with
 * JsonStringEnumConverter a combination such as 3 is written as "Catalog, Orders".
 */
using System.Text.Json.Serialization;

namespace DraneTro.Contracts.Identity;

[Flags]
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum Module
{
    None = 0,
    Catalog = 1 << 0,
    Orders = 1 << 1,
    KDS = 1 << 2,
    TMS = 1 << 3,
    Dashboard = 1 << 4,
    Staff = 1 << 5,
    Reports = 1 << 6,
    Discounts = 1 << 7,
    AiTools = 1 << 8,
    Inventory = 1 << 9,
    Crm = 1 << 10,
    Delivery = 1 << 11,
    Invoicing = 1 << 12,
    OnlineOrdering = 1 << 13,
    All = Catalog | Orders | KDS | TMS | Dashboard | Staff | Reports | Discounts | AiTools
          | Inventory | Crm | Delivery | Invoicing | OnlineOrdering,
}

public static class ModuleDefaults
{
    /// <summary>
    /// Every module except Delivery, i.e. 16383 − 2048 = 14335.
    /// </summary>
    public const Module NewOrganization = Module.Catalog | Module.Orders | Module.KDS | Module.TMS
        | Module.Dashboard | Module.Staff | Module.Reports | Module.Discounts | Module.AiTools
        | Module.Inventory | Module.Crm | Module.Invoicing | Module.OnlineOrdering;
}
