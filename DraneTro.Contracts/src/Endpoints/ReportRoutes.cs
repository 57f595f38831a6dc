/*
 * Report API paths under /api/reports, grouped as kds, orders, staff and tms, each group using its
 * own second segment. None of the groups declares a Base constant. Kds, Orders and Tms each carry
 * the same four performance paths, overview, detail, orders and order-items, differing only in
 * that group segment. Of the 56 names, 46 begin with Get, and every Post name belongs to the
 * alcohol-sales or alcohol-declarations branch.
 */
namespace DraneTro.Contracts.Endpoints;

public static class ReportRoutes
{
    public static class Kds
    {
        public const string GetCookingTime = "/api/reports/kds/cooking-time";
        public const string GetCookPerformance = "/api/reports/kds/cooks";
        public const string GetStationThroughput = "/api/reports/kds/stations";
        public const string GetBottleneck = "/api/reports/kds/bottleneck";
        public const string GetItemPrepTime = "/api/reports/kds/item-prep";
        /// <summary>
        /// The performance paths here mirror those in Orders and Tms; only the kds segment differs.
        /// </summary>
        public const string GetPerformanceOverview = "/api/reports/kds/performance";
        public const string GetPerformanceDetail = "/api/reports/kds/performance/detail";
        public const string GetPerformanceOrders = "/api/reports/kds/performance/orders";
        public const string GetPerformanceOrderItems = "/api/reports/kds/performance/order-items";
        /// <summary>
        /// A Get name, unlike Inventory's report PDF, which is Post-named.
        /// </summary>
        public const string GetPdf = "/api/reports/kds/pdf";
    }

    public static class Orders
    {
        public const string GetRevenue = "/api/reports/orders/revenue";
        public const string GetGuestSpend = "/api/reports/orders/guests";
        public const string GetTopItems = "/api/reports/orders/top-items";
        public const string GetItemDemand = "/api/reports/orders/item-demand";
        public const string GetAlcoholSales = "/api/reports/orders/alcohol-sales";
        /// <summary>
        /// Post-named, unlike GetPdf and GetBasketPdf in this group.
        /// </summary>
        public const string PostAlcoholSalesPdf = "/api/reports/orders/alcohol-sales/pdf";
        public const string PostAlcoholSalesRecount = "/api/reports/orders/alcohol-sales/recount";
        /// <summary>
        /// undo is one segment below recount, so the two paths differ only by that trailing
        /// segment.
        /// </summary>
        public const string PostAlcoholSalesRecountUndo = "/api/reports/orders/alcohol-sales/recount/undo";
        public const string GetAlcoholDeclarations = "/api/reports/orders/alcohol-declarations";
        /// <summary>
        /// The literal prepare sits in the position GetAlcoholDeclaration gives to {id}.
        /// </summary>
        public const string PostAlcoholDeclaration = "/api/reports/orders/alcohol-declarations/prepare";
        public const string GetAlcoholDeclaration = "/api/reports/orders/alcohol-declarations/{id}";
        /// <summary>
        /// recalculate, acknowledge, finalize, reopen, file and reconcile each append one literal
        /// after {id}; document does the same under a Get name.
        /// </summary>
        public const string PostAlcoholDeclarationRecalculate = "/api/reports/orders/alcohol-declarations/{id}/recalculate";
        public const string PostAlcoholDeclarationAcknowledge = "/api/reports/orders/alcohol-declarations/{id}/acknowledge";
        public const string PostAlcoholDeclarationFinalize = "/api/reports/orders/alcohol-declarations/{id}/finalize";
        public const string PostAlcoholDeclarationReopen = "/api/reports/orders/alcohol-declarations/{id}/reopen";
        public const string PostAlcoholDeclarationFile = "/api/reports/orders/alcohol-declarations/{id}/file";
        public const string PostAlcoholDeclarationReconcile = "/api/reports/orders/alcohol-declarations/{id}/reconcile";
        public const string GetAlcoholDeclarationDocument = "/api/reports/orders/alcohol-declarations/{id}/document";
        public const string GetBasketAnalysis = "/api/reports/orders/basket";
        public const string GetByPeriod = "/api/reports/orders/by-period";
        public const string GetByGroup = "/api/reports/orders/by-group";
        public const string GetPaymentMethods = "/api/reports/orders/payment-methods";
        public const string GetDiscountUsage = "/api/reports/orders/discounts";
        public const string GetOnline = "/api/reports/orders/online";
        public const string GetRushHour = "/api/reports/orders/rush-hour";
        public const string GetPerformanceOverview = "/api/reports/orders/performance";
        public const string GetPerformanceDetail = "/api/reports/orders/performance/detail";
        public const string GetPerformanceOrders = "/api/reports/orders/performance/orders";
        public const string GetPerformanceOrderItems = "/api/reports/orders/performance/order-items";
        public const string GetPdf = "/api/reports/orders/pdf";
        /// <summary>
        /// basket-pdf is a sibling literal of pdf, not a segment below basket.
        /// </summary>
        public const string GetBasketPdf = "/api/reports/orders/basket-pdf";
    }

    public static class Staff
    {
        /// <summary>
        /// Staff has no performance set, unlike Kds, Orders and Tms.
        /// </summary>
        public const string GetSessions = "/api/reports/staff/sessions";
        public const string GetHours = "/api/reports/staff/hours";
        public const string GetShifts = "/api/reports/staff/shifts";
        public const string GetShiftHours = "/api/reports/staff/shift-hours";
        public const string GetCashierPerformance = "/api/reports/staff/cashiers";
        public const string GetPdf = "/api/reports/staff/pdf";
    }

    public static class Tms
    {
        public const string GetReservations = "/api/reports/tms/reservations";
        public const string GetPeakHours = "/api/reports/tms/peak-hours";
        public const string GetTableUtilization = "/api/reports/tms/tables";
        public const string GetCancellationRate = "/api/reports/tms/cancellations";
        public const string GetPerformanceOverview = "/api/reports/tms/performance";
        public const string GetPerformanceDetail = "/api/reports/tms/performance/detail";
        public const string GetPerformanceOrders = "/api/reports/tms/performance/orders";
        public const string GetPerformanceOrderItems = "/api/reports/tms/performance/order-items";
        public const string GetPdf = "/api/reports/tms/pdf";
    }
}
