/*
 * Paths under /api/tms for floor plans, reservations, tables, unavailability, a sync version and
 * one internal capacity path. Tables nest beneath a floor plan, while unavailability uses
 * /api/tms/tables directly, so table-keyed paths appear under two prefixes.
 */
namespace DraneTro.Contracts.Endpoints;

public static class TmsRoutes
{
    public static class FloorPlans
    {
        public const string Base = "/api/tms/floor-plans";
        public const string GetAll = "/api/tms/floor-plans";
        public const string GetById = "/api/tms/floor-plans/{id}";
        public const string PostCreate = "/api/tms/floor-plans";
        public const string PutUpdate = "/api/tms/floor-plans/{id}";
        public const string DeleteFloorPlan = "/api/tms/floor-plans/{id}";
        public const string PutSaveLayout = "/api/tms/floor-plans/{id}/layout";
        /// <summary>
        /// The literal reorder sits in the position GetById gives to {id}.
        /// </summary>
        public const string PutReorder = "/api/tms/floor-plans/reorder";
    }

    public static class Internal
    {
        /// <summary>
        /// Rooted at /api/internal/tms, outside the /api/tms prefix.
        /// </summary>
        public const string GetFloorCapacity = "/api/internal/tms/floor-capacity";
    }

    public static class Reservations
    {
        /// <summary>
        /// Same path as Post; the path carries no date segment.
        /// </summary>
        public const string GetByDate = "/api/tms/reservations";
        public const string Post = "/api/tms/reservations";
        public const string Put = "/api/tms/reservations/{id}";
        public const string Delete = "/api/tms/reservations/{id}";
    }

    public static class Sync
    {
        public const string Version = "/api/tms/version";
    }

    public static class Tables
    {
        /// <summary>
        /// Nested paths take {floorPlanId}, and update and delete add {tableId}, e.g. plan 2, table
        /// 8 gives /api/tms/floor-plans/2/tables/8.
        /// </summary>
        public const string GetAll = "/api/tms/floor-plans/{floorPlanId}/tables";
        public const string PostCreate = "/api/tms/floor-plans/{floorPlanId}/tables";
        public const string PutUpdate = "/api/tms/floor-plans/{floorPlanId}/tables/{tableId}";
        public const string DeleteTable = "/api/tms/floor-plans/{floorPlanId}/tables/{tableId}";
    }

    public static class Unavailability
    {
        public const string GetAll = "/api/tms/unavailabilities";
        /// <summary>
        /// Same path as Delete; keyed by {tableId} alone, with no floor plan.
        /// </summary>
        public const string Put = "/api/tms/tables/{tableId}/unavailability";
        public const string Delete = "/api/tms/tables/{tableId}/unavailability";
    }
}
