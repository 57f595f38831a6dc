/*
 * Route strings for delivery-platform integrations, grouped by connection, menu mapping, order,
 * event, provider, webhook and hub. Each group's Base equals its collection route, but the routes
 * repeat the literal rather than concatenate Base, so a path change has to be made on every line.
 * Several routes share a path and differ only by HTTP method, such as GetAll and PostCreate.
 */
namespace DraneTro.Contracts.Endpoints
{
    /// <summary>
    /// Third-party delivery-platform integrations: referencing routes as constants keeps the client
    /// calls and the server mappings from drifting, the same way OnlineOrderRoutes does.
    /// </summary>
    public static class DeliveryRoutes
    {
        public static class Connections
        {
            public const string Base = "/api/delivery/connections";

            public const string GetAll = "/api/delivery/connections";
            public const string GetById = "/api/delivery/connections/{id}";
            public const string PostCreate = "/api/delivery/connections";
            public const string PutUpdate = "/api/delivery/connections/{id}";
            public const string DeleteConnection = "/api/delivery/connections/{id}";
            public const string PostTest = "/api/delivery/connections/{id}/test";
            public const string PostEnable = "/api/delivery/connections/{id}/enable";
            public const string PostDisable = "/api/delivery/connections/{id}/disable";
            public const string PostSimulateOrder = "/api/delivery/connections/{id}/simulate-order";
            public const string GetAuthorizeUrl = "/api/delivery/connections/{id}/authorize-url";
            /// <summary>
            /// The only connection route without an {id}; its literal segment sign-in sits where
            /// the other routes carry the connection id.
            /// </summary>
            public const string PostCompleteSignIn = "/api/delivery/connections/sign-in/complete";
        }

        public static class Menu
        {
            public const string Base = "/api/delivery/connections/{connectionId}/mappings";

            /// <summary>
            /// GetMappings and PostUpsertMapping share this path, and the HTTP method decides
            /// between listing and upserting.
            /// </summary>
            public const string GetMappings = "/api/delivery/connections/{connectionId}/mappings";
            public const string PostUpsertMapping = "/api/delivery/connections/{connectionId}/mappings";
            public const string DeleteMapping = "/api/delivery/connections/{connectionId}/mappings/{mappingId}";
            public const string PostAutoMap = "/api/delivery/connections/{connectionId}/mappings/auto-map";
            /// <summary>
            /// Sync sits under menu rather than mappings, so unlike the rest of this group it does
            /// not start with Base.
            /// </summary>
            public const string PostSync = "/api/delivery/connections/{connectionId}/menu/sync";
        }

        public static class Orders
        {
            public const string Base = "/api/delivery/orders";

            public const string GetAll = "/api/delivery/orders";
            public const string GetById = "/api/delivery/orders/{id}";
            /// <summary>
            /// counts is a literal segment in the position where GetById has {id}.
            /// </summary>
            public const string GetCounts = "/api/delivery/orders/counts";
            /// <summary>
            /// The seven action routes match the seven DeliveryOrderAction members one for one;
            /// prepare and ready stand for MarkPreparing and MarkReady.
            /// </summary>
            public const string PostAccept = "/api/delivery/orders/{id}/accept";
            public const string PostReject = "/api/delivery/orders/{id}/reject";
            public const string PostPrepare = "/api/delivery/orders/{id}/prepare";
            public const string PostReady = "/api/delivery/orders/{id}/ready";
            public const string PostCancel = "/api/delivery/orders/{id}/cancel";
            public const string PostRetry = "/api/delivery/orders/{id}/retry";
            public const string PostResolve = "/api/delivery/orders/{id}/resolve";
        }

        public static class Events
        {
            public const string Base = "/api/delivery/events";

            public const string GetAll = "/api/delivery/events";
            public const string PostRetry = "/api/delivery/events/{id}/retry";
        }

        public static class Providers
        {
            public const string Base = "/api/delivery/providers";

            public const string GetAll = "/api/delivery/providers";
        }

        public static class Webhooks
        {
            /// <summary>
            /// Webhooks sit under /api/webhooks rather than /api/delivery.
            /// </summary>
            public const string Base = "/api/webhooks/delivery";

            /// <summary>
            /// Keyed by provider plus a per-connection key in the path; PostReceiveForProvider
            /// below drops the key.
            /// </summary>
            public const string PostReceive = "/api/webhooks/delivery/{provider}/{connectionKey}";
            // The connection is identified by the payload's platform store id, not by a per-connection key in the URL.
            public const string PostReceiveForProvider = "/api/webhooks/delivery/{provider}";
            /// <summary>
            /// Shares the {provider} prefix with the receive routes, but it is a GET and has one
            /// more segment, so it does not share a pattern with PostReceive.
            /// </summary>
            public const string GetOAuthCallback = "/api/webhooks/delivery/{provider}/oauth/callback";
        }

        public static class Hub
        {
            /// <summary>
            /// Outside /api, unlike every other route in this class.
            /// </summary>
            public const string Path = "/hubs/delivery";
        }
    }
}
