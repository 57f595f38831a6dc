/*
 * Default permission set for an owner role, held as one compile-time constant of Permission bits.
 */
namespace DraneTro.Contracts.Common
{
    public static class RolePermissions
    {
        /// <summary>
        /// Lists every assigned bit one by one, which comes to Permission.All plus
        /// DeliverOnlineOrders, the one bit All leaves out. The bits are spelled out rather than
        /// derived from All, so a permission added later is absent here until it is appended. Being
        /// const, the value is copied into each referencing assembly when that assembly is
        /// compiled.
        /// </summary>
        public const Permission OwnerDefault =
            Permission.ViewCatalog | Permission.ManageCatalogItems | Permission.ManageCategories | Permission.ManageMeasurementUnits |
            Permission.UseMenuScanner | Permission.UseMenuTranslator |
            Permission.ManageDevices |
            Permission.ViewShiftPlanning | Permission.ManageShiftPlanning | Permission.RequestTimeOff |
            Permission.ViewOrders | Permission.CreateOrder | Permission.EditOrder | Permission.CancelOrder | Permission.ProcessPayment | Permission.ApplyDiscount | Permission.RefundOrder | Permission.ManageDiscountCards | Permission.ManageDiscountCoupons | Permission.ApplyVoucher | Permission.ViewDiscounts |
            Permission.ViewKitchenOrders | Permission.UpdateOrderStatus | Permission.ManageStations |
            Permission.ViewClients | Permission.ManageClients |
            Permission.ManageDeliveryOrders | Permission.ManageDeliveryIntegrations |
            Permission.ViewInvoices | Permission.IssueInvoices | Permission.ManageInvoices |
            Permission.ManageOnlineOrders | Permission.ManageOnlineOrdering | Permission.DeliverOnlineOrders |
            Permission.ViewUsers | Permission.ManageUsers | Permission.ManagePermissions |
            Permission.TrackWorkShift | Permission.ManageWorkShifts |
            Permission.ViewPayroll | Permission.ManagePayroll | Permission.ApprovePayroll | Permission.ExportPayroll |
            Permission.ViewReports | Permission.ExportReports | Permission.ViewSalesAnalytics |
            Permission.ViewInventory | Permission.ManageProducts | Permission.ManageSuppliers | Permission.ManageStockMovements | Permission.ManageStocktake | Permission.ManageSupplyPlanning |
            Permission.ViewSettings | Permission.EditSettings | Permission.ManageOrganization | Permission.ManageDashboard | Permission.ManageFeatureAccess | Permission.ManageQrMenu |
            Permission.CreateReservation |
            Permission.ViewFloorPlan | Permission.ManageFloorPlan | Permission.ViewReservations | Permission.ManageReservations;
    }
}
