/*
 * Route strings for online ordering, plus two helpers that build front-end links. The back-office,
 * payment, webhook, venue, map and till groups pair a Base with literal paths that repeat it
 * instead of building on it. Every Public route is scoped by {slug}. Only Pages contains code:
 * QueueFor composes Queue and OrderQuery, and ShortStatusFor writes its own copy of the
 * ShortStatus shape.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Contracts.Endpoints
{
    /// <summary>
    /// Centralized route constants for the online-ordering surface: organizer back-office,
    /// the public storefront (anonymous, slug-scoped), webhooks and the map service.
    /// </summary>
    public static class OnlineOrderRoutes
    {
        public static class Orders
        {
            public const string Base = "/api/online-orders";

            public const string GetAll = "/api/online-orders";
            /// <summary>
            /// counts and history are literal segments in the position GetById gives to {id}.
            /// </summary>
            public const string GetCounts = "/api/online-orders/counts";
            public const string GetHistory = "/api/online-orders/history";
            public const string GetById = "/api/online-orders/{id}";

            public const string PostAccept = "/api/online-orders/{id}/accept";
            public const string PostReject = "/api/online-orders/{id}/reject";
            /// <summary>
            /// The only PUT on a single order; every other state change on an order is a POST.
            /// </summary>
            public const string PutItems = "/api/online-orders/{id}/items";
            public const string PostReady = "/api/online-orders/{id}/ready";
            public const string PostOutForDelivery = "/api/online-orders/{id}/out-for-delivery";
            public const string PostComplete = "/api/online-orders/{id}/complete";
            public const string PostCollect = "/api/online-orders/{id}/collect";
            // POST .../refunds/{refundId}/retry
            public const string PostRetryRefund = "/api/online-orders/{id}/refunds/{refundId}/retry";
            public const string PostNotCollected = "/api/online-orders/{id}/not-collected";

            // POST .../items/{itemId}/acknowledge-rejection - customer OK on a partially rejected order
            public const string PostAcknowledgeRejection = "/api/online-orders/{id}/items/{itemId}/acknowledge-rejection";

            /// <summary>
            /// Not tied to one order: it has no {id}, and route takes that position as a literal
            /// segment.
            /// </summary>
            public const string PostCourierRoute = "/api/online-orders/route";
        }

        public static class Payments
        {
            public const string Base = "/api/online-ordering/p24";

            /// <summary>
            /// GET and PUT of the payment credential share one path; only the test route differs
            /// from it.
            /// </summary>
            public const string GetCredential = "/api/online-ordering/p24";
            public const string PutCredential = "/api/online-ordering/p24";
            public const string PostTest = "/api/online-ordering/p24/test";
        }

        public static class Webhooks
        {
            public const string Base = "/api/webhooks/payments";

            /// <summary>
            /// The organization comes from the path, so each organization gets its own notification
            /// address; the refund notification adds /refund to the same path.
            /// </summary>
            public const string PostP24Notification = "/api/webhooks/payments/p24/{organizationId}";
            // POST .../p24/{organizationId}/refund - P24 refund status
            public const string PostP24RefundNotification = "/api/webhooks/payments/p24/{organizationId}/refund";
        }

        public static class Venue
        {
            public const string Base = "/api/online-ordering/venue";

            // GET { latitude, longitude } - venue coordinates for the courier road route
            public const string GetCity = "/api/online-ordering/venue/city";
        }

        public static class Map
        {
            public const string Base = "/api/online-ordering/map";

            public const string PostGeocode = "/api/online-ordering/map/geocode";
        }

        public static class Till
        {
            public const string Base = "/api/online-ordering/till";

            public const string PostDeliveryCheck = "/api/online-ordering/till/delivery-check";
        }

        public static class Public
        {
            public const string Base = "/api/public/online-orders";

            /// <summary>
            /// Every public route begins with by-slug/{slug}, so the storefront is picked by slug
            /// rather than by an organization id.
            /// </summary>
            public const string GetConfig = "/api/public/online-orders/by-slug/{slug}/config";
            public const string PostPlace = "/api/public/online-orders/by-slug/{slug}";
            public const string GetStatus = "/api/public/online-orders/by-slug/{slug}/status/{token}";
            /// <summary>
            /// Adds /pay to the status route, so both take the same slug and token.
            /// </summary>
            public const string PostRetryPayment = "/api/public/online-orders/by-slug/{slug}/status/{token}/pay";
            public const string PostSlots = "/api/public/online-orders/by-slug/{slug}/slots";
            public const string PostDeliveryCheck = "/api/public/online-orders/by-slug/{slug}/delivery-check";
            /// <summary>
            /// Short links use an /s/{code} segment in place of the status/{token} pair.
            /// </summary>
            public const string GetShortLink = "/api/public/online-orders/by-slug/{slug}/s/{code}";
            public const string PostQuote = "/api/public/online-orders/by-slug/{slug}/quote";
            public const string PostLoyaltyCode = "/api/public/online-orders/by-slug/{slug}/loyalty/code";
            public const string PostLoyaltyVerify = "/api/public/online-orders/by-slug/{slug}/loyalty/verify";
        }

        /// <summary>Front-end page routes for the in-app online-order queue.</summary>
        public static class Pages
        {
            /// <summary>
            /// The path part of the deep link that QueueFor builds.
            /// </summary>
            public const string Queue = "/online/orders";
            public const string Configuration = "/online/configuration";

            /// <summary>Deep-links the queue to a single order (refund-pending, notifications).</summary>
            public const string OrderQuery = "order";

            /// <summary>Public short copy of the tracking link; opaque token is the authorization.</summary>
            public const string ShortStatus = "/o/{slug}/{code}";

            /// <summary>
            /// Puts the order id in as the query value. For example, Guid
            /// 3f2504e0-4f89-11d3-9a0c-0305e82c3301 gives
            /// /online/orders?order=3f2504e0-4f89-11d3-9a0c-0305e82c3301 in the Guid's default
            /// hyphenated form, which needs no escaping.
            /// </summary>
            public static string QueueFor(Guid orderId) => $"{Queue}?{OrderQuery}={orderId}";

            /// <summary>
            /// Escapes the slug with Uri.EscapeDataString but inserts code unchanged: slug "green
            /// bar" with code "a1" gives /o/green%20bar/a1. The /o/ prefix is written out here
            /// instead of taken from ShortStatus, so the two have to be edited together.
            /// </summary>
            public static string ShortStatusFor(string slug, string code) => $"/o/{Uri.EscapeDataString(slug)}/{code}";
        }
    }
}
