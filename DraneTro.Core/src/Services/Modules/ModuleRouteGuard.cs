/*
 * Decides whether a shell route points at a module view that is switched off, and replaces such
 * start pages with the dashboard. IsBlocked normalises the path, finds the longest prefix in Rules
 * that matches it, and returns the inverse of that rule's predicate for the given ModuleService.
 * ResolveRedirect builds on it, and a path that matches no rule is never blocked.
 */
using System;

namespace DraneTro.Core.Services.Modules
{
    /// <summary>Guards restricted shell routes when a module feature is disabled.</summary>
    public static class ModuleRouteGuard
    {
        public const string DashboardRoute = "/dashboard";

        /// <summary>Returns <paramref name="startPageRoute"/> unless it targets a disabled module view.</summary>
        public static string ResolveRedirect(string startPageRoute, ModuleService modules)
        {
            // A blank start page also goes to the dashboard, whereas IsBlocked treats a blank path
            // as not blocked.
            if (string.IsNullOrWhiteSpace(startPageRoute) || IsBlocked(startPageRoute, modules))
                return DashboardRoute;
            return startPageRoute;
        }

        public static bool IsBlocked(string relativePath, ModuleService modules)
        {
            if (string.IsNullOrWhiteSpace(relativePath))
                return false;

            // Example: "/Tables/Preview/?x=1#a" becomes "Tables/Preview/?x=1#a", is cut at '?' to
            // "Tables/Preview/", and is trimmed to "Tables/Preview".
            var path = relativePath.TrimStart('/');
            // Strip query string / fragment
            var cut = path.IndexOfAny(new[] { '?', '#' });
            if (cut >= 0)
                path = path.Substring(0, cut);
            path = path.TrimEnd('/');

            // Longest matching prefix wins (e.g. tables/preview over tables)
            foreach (var (prefix, enabled) in Rules)
            {
                // A prefix matches only whole segments, so "tables/5" matches "tables" but
                // "tablesx" does not; letter case is ignored.
                if (path.Equals(prefix, StringComparison.OrdinalIgnoreCase) ||
                    path.StartsWith(prefix + "/", StringComparison.OrdinalIgnoreCase))
                {
                    // Match the most specific rule
                    var specificity = prefix.Length;
                    var best = true;
                    // If any longer rule also matches, this rule is skipped and a later pass of
                    // the outer loop reaches the longer one. For "tables/preview", reservations
                    // alone then keep it open even when tables is off.
                    foreach (var (other, _) in Rules)
                    {
                        if (other.Length > specificity &&
                            (path.Equals(other, StringComparison.OrdinalIgnoreCase) ||
                             path.StartsWith(other + "/", StringComparison.OrdinalIgnoreCase)))
                        {
                            best = false;
                            break;
                        }
                    }
                    if (best)
                        return !enabled(modules);
                }
            }

            // No rule matched, so the route is unrestricted.
            return false;
        }

        /// <summary>
        /// Each predicate returns true when the view is allowed. Table order does not affect the
        /// result, because the most specific match decides.
        /// </summary>
        private static readonly (string Prefix, Func<ModuleService, bool> Enabled)[] Rules =
        {
            ("crm", m => m.IsCrmEnabled),
            ("delivery", m => m.IsDeliveryEnabled),
            ("online", m => m.IsOnlineOrderingEnabled),
            ("inventory", m => m.IsInventoryEnabled),
            ("orders", m => m.IsOrdersEnabled),
            ("returns", m => m.IsOrdersEnabled),
            ("kds", m => m.IsKdsEnabled),
            ("reports", m => m.IsReportsEnabled),
            ("tables", m => m.IsTablesEnabled),
            ("tables/preview", m => m.IsTablesEnabled || m.IsReservationEnabled),
            ("reservations", m => m.IsReservationEnabled),
            ("discounts", m => m.IsDiscountsEnabled),
            ("ai-tools", m => m.IsAiToolsEnabled),
            ("staff/payroll", m => m.IsPayrollEnabled),
            ("staff/work-shift", m => m.IsWorkShiftsEnabled),
            ("staff/planning", m => m.IsPlanningEnabled),
            ("staff/my-schedule", m => m.IsPlanningEnabled),
            ("staff/configuration", m => m.IsPlanningEnabled || m.IsWorkShiftsEnabled || m.IsPayrollEnabled),
            ("catalog/food-cost", m => m.IsInventoryEnabled),
            ("invoices", m => m.IsInvoicingEnabled),
            ("settings/invoicing", m => m.IsInvoicingEnabled),
            ("invoices/supplier", m => m.IsInvoicingEnabled && m.IsInventoryEnabled),
        };
    }
}
