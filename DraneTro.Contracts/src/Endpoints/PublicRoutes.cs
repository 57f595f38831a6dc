/*
 * Paths under /api/public, grouped as menu, orders and tables; menu and tables take
 * {organizationId} in the path.
 */
namespace DraneTro.Contracts.Endpoints;

public static class PublicRoutes
{
    public static class Menu
    {
        public const string GetMenu = "/api/public/menu/{organizationId}";
    }

    public static class Orders
    {
        public const string PostCreate = "/api/public/orders";
        /// <summary>
        /// Keyed by {slug} and {token} rather than an id.
        /// </summary>
        public const string GetQrStatus = "/api/public/orders/slug/{slug}/status/{token}";
    }

    public static class Tables
    {
        public const string GetTables = "/api/public/tables/{organizationId}";
    }
}
