/*
 * Paths for cooks, display endpoints and kitchen orders, under /api/kitchen and /api/display. Cook
 * paths and order paths share the /api/kitchen root, with cooks one level below it beside the
 * orders branch.
 */
namespace DraneTro.Contracts.Endpoints;

public static class KdsRoutes
{
    public static class Cooks
    {
        public const string Base = "/api/kitchen/cooks";
        public const string PostLogin = "/api/kitchen/cooks/login";
        public const string GetActive = "/api/kitchen/cooks";
        public const string GetSessions = "/api/kitchen/cooks/sessions";
        /// <summary>
        /// {sessionId} sits in the same position as the literals login and sessions, so those words
        /// occupy the one-segment slot that a session id otherwise fills.
        /// </summary>
        public const string DeleteLogout = "/api/kitchen/cooks/{sessionId}";
    }

    public static class Display
    {
        public const string Base = "/api/display";
        public const string PostPair = "/api/display/pair";
        public const string GetPoll = "/api/display/poll";
        public const string PostAuthorize = "/api/display/authorize";
    }

    public static class Kitchen
    {
        public const string Base = "/api/kitchen";
        public const string GetActiveOrders = "/api/kitchen/orders";
        /// <summary>
        /// The extra public segment puts this path outside /api/kitchen/orders.
        /// </summary>
        public const string GetPublicOrders = "/api/kitchen/public/orders";
        public const string GetByStation = "/api/kitchen/orders/station/{station}";
        public const string GetByStatus = "/api/kitchen/orders/status/{status}";
        public const string GetById = "/api/kitchen/orders/{id}";
        public const string PostStart = "/api/kitchen/orders/{id}/start";
        public const string PostMarkItemReady = "/api/kitchen/orders/{id}/items/{itemId}/ready";
        public const string PostBump = "/api/kitchen/orders/{id}/bump";
        public const string PostRecall = "/api/kitchen/orders/{id}/recall";
        public const string PostSetPriority = "/api/kitchen/orders/{id}/priority";
        public const string PostAssignCook = "/api/kitchen/orders/{id}/items/{itemId}/assign-cook";
        /// <summary>
        /// Keys an item by {orderId}/{orderItemId} under by-order, whereas PostAssignCook uses
        /// {id}/{itemId} under orders; the two templates differ in their placeholders as well as
        /// their prefix.
        /// </summary>
        public const string PostAssignCookByOrderItem = "/api/kitchen/by-order/{orderId}/items/{orderItemId}/assign-cook";
    }

}
