/*
 * Bit flags for what a role may do, with one bit of a 64-bit long per permission and the All*
 * members as unions of those bits. The bits are grouped by area in the source, but their numbers
 * do not follow source order: invoicing and online ordering take 39 and 57 to 59, and settings and
 * reservations use 50 to 56. Bit 49 belongs to no member. HasFlag on a composite is true only when
 * every one of its bits is set, so holding one catalog permission does not satisfy
 * AllCatalogPermissions.
 */
namespace DraneTro.Contracts.Common
{
    [System.Flags]
    public enum Permission : long
    {
        /// <summary>
        /// The empty set; HasFlag(None) is true for any value, because it checks zero bits.
        /// </summary>
        None           = 0,

        ViewCatalog                 = 1L << 0,
        ManageCatalogItems          = 1L << 1,
        ManageCategories            = 1L << 2,
        ManageMeasurementUnits      = 1L << 3,

        UseMenuScanner              = 1L << 4,
        UseMenuTranslator           = 1L << 5,

        ManageDevices               = 1L << 6,

        ViewShiftPlanning           = 1L << 7,
        ManageShiftPlanning         = 1L << 8,
        RequestTimeOff              = 1L << 9,

        ViewOrders                  = 1L << 10,
        CreateOrder                 = 1L << 11,
        EditOrder                   = 1L << 12,
        CancelOrder                 = 1L << 13,
        /// <summary>Confirms a payment for an order or a receipt: marks it paid, settles a split tender and drains the terminal handoff. Handing an order off (close) is EditOrder; revising a paid order's lines or settlement backs the money out and is RefundOrder.</summary>
        ProcessPayment              = 1L << 14,
        ApplyDiscount               = 1L << 15,
        RefundOrder                 = 1L << 16,
        ManageDiscountCards         = 1L << 17,
        ApplyVoucher                = 1L << 18,

        ViewDiscounts               = 1L << 19,

        ViewKitchenOrders           = 1L << 20,
        UpdateOrderStatus           = 1L << 21,

        ManageStations              = 1L << 22,

        ManageDiscountCoupons       = 1L << 23,

        ViewClients                 = 1L << 24,
        ManageClients               = 1L << 25,

        ManageDeliveryOrders        = 1L << 26,
        ManageDeliveryIntegrations  = 1L << 27,

        ViewInvoices                = 1L << 28,
        IssueInvoices               = 1L << 29,
        /// <summary>
        /// Bit 39 rather than 30, because bits 30 to 38 belong to the user and payroll permissions
        /// below.
        /// </summary>
        ManageInvoices              = 1L << 39,
        /// <summary>
        /// Bits 57 to 59 come after the settings bits numerically; every bit from 0 to 63 is taken
        /// except 49, so that is the only free bit for a new member.
        /// </summary>
        ManageOnlineOrders          = 1L << 57,
        /// <summary>Configures the online-ordering storefront: schedule, fulfillment, payments, content.</summary>
        ManageOnlineOrdering        = 1L << 58,
        DeliverOnlineOrders         = 1L << 59,

        ViewUsers                   = 1L << 30,
        ManageUsers                 = 1L << 31,
        ManagePermissions           = 1L << 32,

        TrackWorkShift              = 1L << 33,
        ManageWorkShifts            = 1L << 34,

        ViewPayroll                 = 1L << 35,
        ManagePayroll               = 1L << 36,
        ApprovePayroll              = 1L << 37,
        ExportPayroll               = 1L << 38,

        ViewReports                 = 1L << 40,
        ExportReports               = 1L << 41,
        ViewSalesAnalytics          = 1L << 42,

        ViewInventory               = 1L << 43,
        ManageProducts              = 1L << 44,
        ManageSuppliers             = 1L << 45,
        ManageStockMovements        = 1L << 46,
        ManageStocktake             = 1L << 47,
        ManageSupplyPlanning        = 1L << 48,

        ViewSettings                = 1L << 50,
        EditSettings                = 1L << 51,
        ManageOrganization          = 1L << 52,
        ManageDashboard             = 1L << 55,

        ManageFeatureAccess         = 1L << 56,
        /// <summary>
        /// Grouped with settings here, but not part of AllSettingsPermissions.
        /// </summary>
        ManageQrMenu                = 1L << 54,

        CreateReservation           = 1L << 53,

        ViewFloorPlan               = 1L << 60,
        ManageFloorPlan             = 1L << 61,
        ViewReservations            = 1L << 62,
        /// <summary>
        /// 1L &lt;&lt; 63 sets the sign bit, so ManageReservations, and any set that contains it,
        /// is a negative long.
        /// </summary>
        ManageReservations          = 1L << 63,

        AllAiToolsPermissions       = UseMenuScanner | UseMenuTranslator,
        AllCatalogPermissions       = ViewCatalog | ManageCatalogItems | ManageCategories | ManageMeasurementUnits,
        AllDiscountPermissions      = ViewDiscounts | ManageDiscountCards | ManageDiscountCoupons,
        /// <summary>
        /// Composites overlap: this one also carries ManageDiscountCards, ManageDiscountCoupons and
        /// ViewDiscounts from AllDiscountPermissions. OR-ing composites only merges bits, but
        /// clearing one composite with &amp; ~ also clears the bits it shares with the other.
        /// </summary>
        AllOrderPermissions               = ViewOrders | CreateOrder | EditOrder | CancelOrder | ProcessPayment | ApplyDiscount | RefundOrder | ManageDiscountCards | ManageDiscountCoupons | ApplyVoucher | ViewDiscounts,
        AllKdsPermissions           = ViewKitchenOrders | UpdateOrderStatus | ManageStations,
        AllPayrollPermissions       = ViewPayroll | ManagePayroll | ApprovePayroll | ExportPayroll,
        AllShiftPlanningPermissions = ViewShiftPlanning | ManageShiftPlanning | RequestTimeOff,
        /// <summary>
        /// Carries all four payroll bits, the same ones as AllPayrollPermissions.
        /// </summary>
        AllUserPermissions          = ViewUsers | ManageUsers | ManagePermissions | TrackWorkShift | ManageWorkShifts | ViewPayroll | ManagePayroll | ApprovePayroll | ExportPayroll,
        AllReportPermissions        = ViewReports | ExportReports | ViewSalesAnalytics,
        AllInventoryPermissions     = ViewInventory | ManageProducts | ManageSuppliers | ManageStockMovements | ManageStocktake | ManageSupplyPlanning,
        AllSettingsPermissions      = ViewSettings | EditSettings | ManageOrganization | ManageDashboard | ManageFeatureAccess | ManageDevices,
        AllTmsPermissions           = CreateReservation | ViewFloorPlan | ManageFloorPlan | ViewReservations | ManageReservations,
        AllCrmPermissions           = ViewClients | ManageClients,
        AllDeliveryPermissions      = ManageDeliveryOrders | ManageDeliveryIntegrations,
        AllInvoicingPermissions     = ViewInvoices | IssueInvoices | ManageInvoices,
        /// <summary>
        /// Leaves out DeliverOnlineOrders, which no composite in this enum includes.
        /// </summary>
        AllOnlineOrderingPermissions = ManageOnlineOrders | ManageOnlineOrdering,

        /// <summary>
        /// Worked through: every bit from 0 to 63 is set except 49 and 59, so All holds 62 bits.
        /// Bit 63 is among them, which makes All negative. A permission added on bit 49 would fall
        /// inside All without editing this line.
        /// </summary>
        All = ~(DeliverOnlineOrders | (1L << 49))  // every bit except DeliverOnlineOrders and the unassigned bit 49
    }
}
