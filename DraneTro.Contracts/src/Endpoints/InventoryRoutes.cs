/*
 * Inventory API paths, kept as string constants in one nested static class per resource, from
 * categories through units; nothing here executes. Each value is spelled out in full and none is
 * built from Base, so editing Base alone moves no other path. Being const, each value is copied
 * into every assembly that uses it at compile time, so a changed path reaches other projects only
 * once they are rebuilt. Several names share one path and differ only in their Get, Post, Put or
 * Delete prefix.
 */
namespace DraneTro.Contracts.Endpoints;

public static class InventoryRoutes
{
    public static class Categories
    {
        /// <summary>
        /// Identical to GetAll and PostCreate; only the name prefix tells these three apart, and
        /// keeping the strings equal is a manual task.
        /// </summary>
        public const string Base = "/api/inventory/categories";
        public const string GetAll = "/api/inventory/categories";
        /// <summary>
        /// {id} is a template placeholder, not literal text; GetById, PutUpdate and DeleteCategory
        /// share this one template, e.g. an id of 7 fills it as /api/inventory/categories/7.
        /// </summary>
        public const string GetById = "/api/inventory/categories/{id}";
        public const string PostCreate = "/api/inventory/categories";
        public const string PutUpdate = "/api/inventory/categories/{id}";
        public const string DeleteCategory = "/api/inventory/categories/{id}";
    }

    public static class Deliveries
    {
        public const string Base = "/api/inventory/deliveries";
        public const string GetAll = "/api/inventory/deliveries";
        public const string GetById = "/api/inventory/deliveries/{id}";
        /// <summary>
        /// The literal segment supplier-correction sits in the same position GetById gives to {id},
        /// so both paths have the shape /api/inventory/deliveries/&lt;one segment&gt;.
        /// </summary>
        public const string PostSupplierCorrection = "/api/inventory/deliveries/supplier-correction";
    }

    public static class Internal
    {
        /// <summary>
        /// Rooted at /api/internal rather than /api/inventory, so it shares no prefix with the
        /// other constants even though it is grouped under InventoryRoutes.
        /// </summary>
        public const string PostAlcoholDraws = "/api/internal/alcohol-draws";
    }

    public static class Invoices
    {
        /// <summary>
        /// No constant in Invoices equals this Base; analyze, scan and receive each add one literal
        /// segment to it.
        /// </summary>
        public const string Base = "/api/inventory/invoices";
        public const string PostAnalyze = "/api/inventory/invoices/analyze";
        public const string PostScan = "/api/inventory/invoices/scan";
        public const string PostReceive = "/api/inventory/invoices/receive";
    }

    /// <summary>
    /// Movements has no {id} template; every path here is a fixed literal.
    /// </summary>
    public static class Movements
    {
        public const string Base = "/api/inventory/movements";
        public const string GetAll = "/api/inventory/movements";
        public const string PostReceive = "/api/inventory/movements/receive";
        public const string PostConsume = "/api/inventory/movements/consume";
        public const string PostWaste = "/api/inventory/movements/waste";
        public const string PostReceiveBatch = "/api/inventory/movements/receive-batch";
    }

    public static class Products
    {
        public const string Base = "/api/inventory/products";
        public const string GetAll = "/api/inventory/products";
        public const string GetById = "/api/inventory/products/{id}";
        public const string PostCreate = "/api/inventory/products";
        public const string PutUpdate = "/api/inventory/products/{id}";
        public const string DeleteProduct = "/api/inventory/products/{id}";
    }

    public static class Recipes
    {
        public const string Base = "/api/inventory/recipes";
        public const string GetAll = "/api/inventory/recipes";
        /// <summary>
        /// Keyed by the pair {targetType}/{targetId} instead of one id; DeleteRecipe uses the same
        /// template, while PostUpsert reuses the bare Base path with no key at all.
        /// </summary>
        public const string GetByTarget = "/api/inventory/recipes/{targetType}/{targetId}";
        public const string PostUpsert = "/api/inventory/recipes";
        public const string DeleteRecipe = "/api/inventory/recipes/{targetType}/{targetId}";
        public const string PostCheckAvailability = "/api/inventory/recipes/check-availability";
    }

    public static class Reports
    {
        public const string Base = "/api/inventory/reports";
        public const string GetCogs = "/api/inventory/reports/cogs";
        public const string GetStockValue = "/api/inventory/reports/stock-value";
        public const string GetPurchases = "/api/inventory/reports/purchases";
        public const string GetUsage = "/api/inventory/reports/usage";
        public const string GetVariance = "/api/inventory/reports/variance";
        /// <summary>
        /// The only Post name in Reports; the other five constants are Get names.
        /// </summary>
        public const string PostPdf = "/api/inventory/reports/pdf";
    }

    public static class Settings
    {
        public const string Base = "/api/inventory/settings";
        public const string GetSettings = "/api/inventory/settings";
        public const string PutSettings = "/api/inventory/settings";
    }

    public static class Shortfalls
    {
        public const string Base = "/api/inventory/shortfalls";
        public const string GetAll = "/api/inventory/shortfalls";
        /// <summary>
        /// The {id} placeholder sits mid-path, before the literal resolve segment.
        /// </summary>
        public const string PostResolve = "/api/inventory/shortfalls/{id}/resolve";
    }

    public static class Stock
    {
        public const string Base = "/api/inventory/stock";
        public const string GetAll = "/api/inventory/stock";
        /// <summary>
        /// The placeholder here is {productId}, not {id}; low and expiring are literals in the same
        /// position but have no trailing lots segment.
        /// </summary>
        public const string GetLots = "/api/inventory/stock/{productId}/lots";
        public const string GetLow = "/api/inventory/stock/low";
        public const string GetExpiring = "/api/inventory/stock/expiring";
    }

    public static class Stocktakes
    {
        public const string Base = "/api/inventory/stocktakes";
        public const string GetAll = "/api/inventory/stocktakes";
        public const string GetById = "/api/inventory/stocktakes/{id}";
        /// <summary>
        /// Same path as Base and GetAll; a new stocktake is addressed by the collection path, with
        /// no id.
        /// </summary>
        public const string PostStart = "/api/inventory/stocktakes";
        public const string PutLineCount = "/api/inventory/stocktakes/{id}/lines/{lineId}";
        public const string PostComplete = "/api/inventory/stocktakes/{id}/complete";
        public const string PostCancel = "/api/inventory/stocktakes/{id}/cancel";
    }

    public static class SupplierItems
    {
        public const string Base = "/api/inventory/supplier-items";
        public const string GetAll = "/api/inventory/supplier-items";
        public const string PutUpdate = "/api/inventory/supplier-items/{id}";
        /// <summary>
        /// Move, split and similar-products each append one literal segment after {id}.
        /// </summary>
        public const string PostMove = "/api/inventory/supplier-items/{id}/move";
        public const string PostSplit = "/api/inventory/supplier-items/{id}/split";
        public const string GetSimilarProducts = "/api/inventory/supplier-items/{id}/similar-products";
        public const string DeleteSupplierItem = "/api/inventory/supplier-items/{id}";
    }

    public static class Suppliers
    {
        public const string Base = "/api/inventory/suppliers";
        public const string GetAll = "/api/inventory/suppliers";
        public const string GetById = "/api/inventory/suppliers/{id}";
        public const string PostCreate = "/api/inventory/suppliers";
        public const string PutUpdate = "/api/inventory/suppliers/{id}";
        public const string DeleteSupplier = "/api/inventory/suppliers/{id}";
    }

    public static class SupplyPlans
    {
        public const string Base = "/api/inventory/supply-plans";
        public const string GetAll = "/api/inventory/supply-plans";
        public const string GetById = "/api/inventory/supply-plans/{id}";
        public const string PostCreate = "/api/inventory/supply-plans";
        public const string PutUpdate = "/api/inventory/supply-plans/{id}";
        public const string DeletePlan = "/api/inventory/supply-plans/{id}";
        /// <summary>
        /// preview and pdf are literals in the position GetById gives to {id}, so both share the
        /// shape /api/inventory/supply-plans/&lt;one segment&gt;.
        /// </summary>
        public const string PostPreview = "/api/inventory/supply-plans/preview";
        public const string PostPdf = "/api/inventory/supply-plans/pdf";
    }

    public static class Units
    {
        public const string Base = "/api/inventory/units";
        /// <summary>
        /// Units has only a list path, equal to its Base.
        /// </summary>
        public const string GetAll = "/api/inventory/units";
    }
}
