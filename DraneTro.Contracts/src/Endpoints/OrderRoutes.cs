/*
 * Order-side API paths grouped by resource: discount cards, discounts, orders, receipts, returns
 * and vouchers. Every value is a full literal under /api, with braces marking segments filled per
 * request. Receipts use their own {orderId} and {receiptId} keys and nest under /api/orders rather
 * than a receipts root. Many literal action paths sit in the same one-segment position as an {id}
 * template, so only that segment's text tells them apart.
 */
namespace DraneTro.Contracts.Endpoints;

public static class OrderRoutes
{
    public static class DiscountCards
    {
        public const string Base = "/api/discount-cards";
        public const string GetAll = "/api/discount-cards";
        public const string GetById = "/api/discount-cards/{id}";
        public const string PostCreate = "/api/discount-cards";
        public const string PutUpdate = "/api/discount-cards/{id}";
        public const string Delete = "/api/discount-cards/{id}";
        public const string GetUsage = "/api/discount-cards/{id}/usage";
        public const string GetByClient = "/api/discount-cards/by-client/{clientId}";
        /// <summary>
        /// The literal version occupies the slot GetById gives to {id}.
        /// </summary>
        public const string Version = "/api/discount-cards/version";
    }

    public static class Discounts
    {
        public const string Base = "/api/discounts";
        public const string GetAll = "/api/discounts";
        public const string GetById = "/api/discounts/{id}";
        public const string PostCreate = "/api/discounts";
        public const string PutUpdate = "/api/discounts/{id}";
        public const string Delete = "/api/discounts/{id}";
    }

    public static class Orders
    {
        public const string Base = "/api/orders";
        public const string GetAll = "/api/orders";
        /// <summary>
        /// active, today, badge-counts and history are literals with the same one-segment shape as
        /// GetById, /api/orders/{id}.
        /// </summary>
        public const string GetActive = "/api/orders/active";
        public const string GetTodays = "/api/orders/today";
        /// <summary>
        /// A literal status segment precedes {status}, so this path has two segments after
        /// /api/orders and does not collide with the one-segment forms.
        /// </summary>
        public const string GetByStatus = "/api/orders/status/{status}";
        public const string GetBadgeCounts = "/api/orders/badge-counts";
        public const string GetByTableId = "/api/orders/table/{tableId}";
        public const string GetByClient = "/api/orders/client/{clientId}";
        public const string PutSetClient = "/api/orders/{id}/client";
        public const string PostBackfillClientLinks = "/api/orders/backfill-client-links";
        public const string GetById = "/api/orders/{id}";
        /// <summary>
        /// The number literal keeps an order number apart from an {id}, e.g. order number 105 gives
        /// /api/orders/number/105.
        /// </summary>
        public const string GetByNumber = "/api/orders/number/{orderNumber}";
        /// <summary>
        /// Same path as Base and GetAll; creation uses the collection path.
        /// </summary>
        public const string PostCreate = "/api/orders";
        public const string PostSubmit = "/api/orders/{id}/submit";
        public const string PutReviseDraft = "/api/orders/{id}/draft";
        public const string PutOpenOrderDetails = "/api/orders/{id}/open-details";
        public const string PostAgeCheck = "/api/orders/{id}/age-check";
        public const string PostStartPreparation = "/api/orders/{id}/start-preparation";
        /// <summary>
        /// next and ticket are sibling literals under courses; both take only the order {id}.
        /// </summary>
        public const string PostStartNextCourse = "/api/orders/{id}/courses/next";
        public const string PostQueueCourseTicket = "/api/orders/{id}/courses/ticket";
        /// <summary>
        /// Two placeholders, e.g. order 9 and item 3 give /api/orders/9/items/3/status;
        /// PutSetComponentStatus differs only in its last segment.
        /// </summary>
        public const string PutSetItemStatus = "/api/orders/{id}/items/{itemId}/status";
        public const string PutSetComponentStatus = "/api/orders/{id}/items/{itemId}/component-status";
        public const string PostComplete = "/api/orders/{id}/complete";
        public const string PostCancel = "/api/orders/{id}/cancel";
        public const string PostRestore = "/api/orders/{id}/restore";
        public const string GetHistory = "/api/orders/history";
        public const string PostApplyDiscount = "/api/orders/{id}/discount";
        public const string PostProcessPayment = "/api/orders/{id}/pay";
        public const string PostRefund = "/api/orders/{id}/refund";
        /// <summary>
        /// PostAddItem has no {itemId}, while DeleteItem adds it as one more segment.
        /// </summary>
        public const string PostAddItem = "/api/orders/{id}/items";
        public const string DeleteItem = "/api/orders/{id}/items/{itemId}";
        public const string PostCreateRefundOrder = "/api/orders/{id}/create-refund";
        public const string PostCloseRefundOrder = "/api/orders/{id}/close-refund";
        public const string PostMarkFiscalPrinted = "/api/orders/{id}/mark-fiscal-printed";
        public const string GetInvoiceState = "/api/orders/{id}/invoice-state";
        public const string PutSetTable = "/api/orders/{id}/table";
        public const string PutSetGuestCount = "/api/orders/{id}/guests";
        /// <summary>
        /// Same template as GetById; only the name prefix differs.
        /// </summary>
        public const string DeleteOrder = "/api/orders/{id}";
    }

    /// <summary>
    /// Receipts has no Base; every path starts with /api/orders/{orderId}, using orderId where
    /// Orders uses id.
    /// </summary>
    public static class Receipts
    {
        public const string GetByOrder = "/api/orders/{orderId}/receipts";
        public const string GetById = "/api/orders/{orderId}/receipts/{receiptId}";
        public const string PostCreate = "/api/orders/{orderId}/receipts";
        public const string PostPay = "/api/orders/{orderId}/receipts/{receiptId}/pay";
        public const string PostVoid = "/api/orders/{orderId}/receipts/{receiptId}/void";
    }

    public static class Returns
    {
        public const string PostCreate = "/api/returns";
        /// <summary>
        /// Same path as PostCreate; Returns has no id-keyed path.
        /// </summary>
        public const string GetAll = "/api/returns";
    }

    public static class Vouchers
    {
        public const string Base = "/api/vouchers";
        public const string GetAll = "/api/vouchers";
        public const string GetById = "/api/vouchers/{id}";
        /// <summary>
        /// A literal code segment precedes {code}, keeping lookup by code apart from the
        /// one-segment {id} path.
        /// </summary>
        public const string GetByCode = "/api/vouchers/code/{code}";
        public const string PostCreate = "/api/vouchers";
        public const string PutUpdate = "/api/vouchers/{id}";
        public const string Delete = "/api/vouchers/{id}";
    }
}
