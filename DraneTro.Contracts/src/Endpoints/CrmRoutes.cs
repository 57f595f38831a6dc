/*
 * Route strings for client records and their tag vocabulary. Base and GetAll hold the same
 * literal, and the other routes repeat that prefix instead of building on Base, so changing Base
 * moves none of them.
 */
namespace DraneTro.Contracts.Endpoints
{
    public static class CrmRoutes
    {
        public static class Clients
        {
            public const string Base = "/api/crm/clients";

            /// <summary>
            /// GetAll and PostCreate share one path; the HTTP method tells them apart.
            /// </summary>
            public const string GetAll        = "/api/crm/clients";
            public const string GetLookup     = "/api/crm/clients/lookup";
            /// <summary>
            /// The literal segment tags sits in the same position where GetById expects an {id}.
            /// </summary>
            public const string GetTags       = "/api/crm/clients/tags";
            public const string GetById       = "/api/crm/clients/{id}";
            /// <summary>Reservations booked under a client's phone number, soonest first - from any channel.</summary>
            public const string GetReservations = "/api/crm/clients/{id}/reservations";
            public const string PostCreate    = "/api/crm/clients";
            public const string PutUpdate     = "/api/crm/clients/{id}";
            public const string DeleteClient    = "/api/crm/clients/{id}";
        }

        /// <summary>Tag vocabulary, nested under the client path.</summary>
        public static class Tags
        {
            /// <summary>
            /// Reuses Clients.GetTags, so listing tags and creating a tag share one path.
            /// </summary>
            public const string GetAll    = Clients.GetTags;
            public const string PostCreate = "/api/crm/clients/tags";
            public const string PutUpdate  = "/api/crm/clients/tags/{id}";
            public const string DeleteTag  = "/api/crm/clients/tags/{id}";
        }
    }
}
