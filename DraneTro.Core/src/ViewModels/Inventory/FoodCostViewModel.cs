/*
 * Loads recipes, offer items and modifiers at the same time and turns each dish, dish variant and
 * per-unit modifier into a FoodCostRow with its price, plate cost and recipe details. It then
 * serves filtered, sorted and paged views of the two sections, dishes and modifiers. The filtered
 * lists are cached and rebuilt only when read. Any change to the source lists, search text, filter
 * flags or sort settings clears that cache and raises change notifications, and every change
 * except a new source list also sends both sections back to page 1. Rows exist only after
 * LoadAsync has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;

namespace DraneTro.Core.ViewModels.Inventory
{
    /// <summary>Target food cost: dishes, modifiers and their recipes — editable in place.</summary>
    public partial class FoodCostViewModel(
        RecipeService recipes,
        OfferItemService offerItems,
        ModifierService modifiers,
        ModuleService modules,
        IProfileService profile) : ObservableObject
    {
        private readonly RecipeService _recipes = recipes;
        private readonly OfferItemService _offerItems = offerItems;
        private readonly ModifierService _modifiers = modifiers;
        private readonly ModuleService _modules = modules;
        private readonly IProfileService _profile = profile;

        public bool IsLoggedIn => _profile.IsLoggedIn;
        /// <summary>Sees this screen: the share comes from the sales report, the plate costs from recipes.</summary>
        public bool CanView => _profile.HasPermission(Permission.ViewSalesAnalytics)
            || _profile.HasPermission(Permission.ViewInventory);

        /// <summary>Recipes are an inventory feature: plate cost needs ingredients.</summary>
        public bool IsInventoryEnabled => _modules.IsInventoryEnabled;

        /// <summary>
        /// Also gates DeleteRecipeAsync, which refuses to delete anything without this permission.
        /// </summary>
        public bool CanManage => _profile.HasPermission(Permission.ManageProducts);
        /// <summary>The target set in Ajustes (null when never defined).</summary>
        public decimal? TargetFoodCostPercent => _modules.TargetFoodCostPercent;

        /// <summary>
        /// Starts true, so IsEmpty stays false until the first load has finished.
        /// </summary>
        [ObservableProperty] private bool _isLoading = true;
        [ObservableProperty] private string? _error;
        /// <summary>
        /// LoadAsync replaces these lists as a whole. Only a new list goes through the generated
        /// setter and clears the filter cache.
        /// </summary>
        [ObservableProperty] private List<FoodCostRow> _dishes = [];
        [ObservableProperty] private List<FoodCostRow> _modifierRows = [];
        [ObservableProperty] private string _searchQuery = string.Empty;
        [ObservableProperty] private bool _showOnlyOverTarget;
        [ObservableProperty] private bool _showOnlyUncosted;
        [ObservableProperty] private FoodCostSort _sortColumn;
        [ObservableProperty] private bool _sortAscending;

        /// <summary>Rows per page and, per section, the page the cashier is on.</summary>
        public const int PageSize = 10;
        [ObservableProperty] private int _dishesPage = 1;
        [ObservableProperty] private int _modifiersPage = 1;

        [ObservableProperty] private bool _isDeleting;
        [ObservableProperty] private string? _deleteError;

        /// <summary>
        /// Null means stale: the next read of FilteredDishes or FilteredModifiers runs Filter again
        /// and stores the result.
        /// </summary>
        private List<FoodCostRow>? _filteredDishesCache, _filteredModifiersCache;

        public List<FoodCostRow> FilteredDishes => _filteredDishesCache ??= Filter(Dishes);
        public List<FoodCostRow> FilteredModifiers => _filteredModifiersCache ??= Filter(ModifierRows);

        /// <summary>
        /// Counted over the full lists, so search and filter flags don't change these totals.
        /// NotifyLoaded is the only place that raises their change notifications.
        /// </summary>
        public int UncostedCount => Dishes.Count(d => !d.HasCost) + ModifierRows.Count(m => !m.HasCost);
        public int OverTargetCount => Dishes.Count(d => d.IsOverTarget) + ModifierRows.Count(m => m.IsOverTarget);

        /// <summary>Mean food cost % of the priced recipes — how the menu stands today.</summary>
        public decimal? AverageFoodCostPercent
        {
            get
            {
                // Only dishes count, and rows without a food cost % are left out. For example, 30,
                // 40 and an uncosted dish average to 35. With no priced dish the result is null,
                // not zero.
                var priced = Dishes.Where(d => d.FoodCostPercent is not null).ToList();
                return priced.Count == 0 ? null : priced.Average(d => d.FoodCostPercent!.Value);
            }
        }

        /// <summary>Nothing cost yet — the brand-new restaurant gets a nudge, filters or not.</summary>
        public bool IsEmpty => !IsLoading && Dishes.Count is 0 && ModifierRows.Count is 0;

        /// <summary>The page the cashier is on for a section, clamped to what still exists.</summary>
        public List<FoodCostRow> RowsOf(FoodCostSection section) =>
            FilteredOf(section).Skip((PageOf(section) - 1) * PageSize).Take(PageSize).ToList();

        public int TotalRowsOf(FoodCostSection section) => FilteredOf(section).Count;

        /// <summary>
        /// For example, 23 rows give Ceiling(2.3) = 3 pages. Zero rows give 0 pages, which is why
        /// callers clamp against Math.Max(1, ...).
        /// </summary>
        public int TotalPagesOf(FoodCostSection section) =>
            (int)Math.Ceiling(TotalRowsOf(section) / (double)PageSize);

        /// <summary>Current page of a section, never past the last one (filters can shrink the list).</summary>
        public int PageOf(FoodCostSection section)
        {
            var page = section == FoodCostSection.Dishes ? DishesPage : ModifiersPage;
            // The stored page is left as it is. If DishesPage is 4 but the filters leave 12 rows
            // (2 pages), this returns 2.
            return Math.Clamp(page, 1, Math.Max(1, TotalPagesOf(section)));
        }

        public void GoToPage(FoodCostSection section, int page)
        {
            // Clamped before storing, so page 0 becomes 1 and a page past the end becomes the last
            // page.
            page = Math.Clamp(page, 1, Math.Max(1, TotalPagesOf(section)));
            if (section == FoodCostSection.Dishes) DishesPage = page;
            else ModifiersPage = page;
        }

        private List<FoodCostRow> FilteredOf(FoodCostSection section) =>
            section == FoodCostSection.Dishes ? FilteredDishes : FilteredModifiers;

        /// <summary>
        /// Each active filter narrows the previous one, so they combine as AND. The search is a
        /// case-insensitive substring match on Name, and a blank or whitespace-only query is
        /// ignored.
        /// </summary>
        private List<FoodCostRow> Filter(List<FoodCostRow> rows)
        {
            IEnumerable<FoodCostRow> seq = rows;
            if (!string.IsNullOrWhiteSpace(SearchQuery))
                seq = seq.Where(r => r.Name.Contains(SearchQuery, StringComparison.OrdinalIgnoreCase));
            if (ShowOnlyOverTarget) seq = seq.Where(r => r.IsOverTarget);
            if (ShowOnlyUncosted) seq = seq.Where(r => !r.HasCost);
            return Sort(seq);
        }

        /// <summary>Cost-less rows always sink to the end; the rest go by the column, either way.</summary>
        private List<FoodCostRow> Sort(IEnumerable<FoodCostRow> rows)
        {
            // Sorting by name keeps every row in the ordering. The default string comparer is
            // used, and no rows are sent to the end.
            if (SortColumn == FoodCostSort.Name)
                return (SortAscending
                    ? rows.OrderBy(r => r.Name)
                    : rows.OrderByDescending(r => r.Name)).ToList();

            // The default arm covers FoodCostPercent and any other column value.
            decimal? Key(FoodCostRow r) => SortColumn switch
            {
                FoodCostSort.Price => r.Price,
                FoodCostSort.PlateCost => r.PlateCost,
                FoodCostSort.Margin => r.Margin,
                FoodCostSort.MarginPercent => r.MarginPercent,
                _ => r.FoodCostPercent,
            };

            // Materialised because the sequence is read twice: once for costed rows and once for
            // rows with a null key. Null-key rows keep their incoming order and always come last.
            // For example, prices 5, null and 3 sort to 3, 5, null ascending and to 5, 3, null
            // descending.
            var list = rows.ToList();
            var costed = list.Where(r => Key(r) is not null);
            return (SortAscending
                    ? costed.OrderBy(r => Key(r)!.Value)
                    : costed.OrderByDescending(r => Key(r)!.Value))
                .Concat(list.Where(r => Key(r) is null))
                .ToList();
        }

        /// <summary>Header click: the same column flips direction, a new one starts by what reads best.</summary>
        public void SortBy(FoodCostSort column)
        {
            // Compared against the old SortColumn, so this must run before SortColumn is assigned.
            // A new column starts ascending for Name, Margin and MarginPercent, and descending for
            // Price, PlateCost and FoodCostPercent. Each assignment that changes a value fires its
            // own rewind hook.
            SortAscending = SortColumn == column
                ? !SortAscending
                : column is FoodCostSort.Name or FoodCostSort.Margin or FoodCostSort.MarginPercent;
            SortColumn = column;
        }

        /// <summary>
        /// New source lists only clear the cache and do not rewind pages. PageOf clamps any page
        /// that no longer exists.
        /// </summary>
        partial void OnDishesChanged(List<FoodCostRow> value) => NotifyFilters();
        partial void OnModifierRowsChanged(List<FoodCostRow> value) => NotifyFilters();
        partial void OnSearchQueryChanged(string value) => NotifyFiltersAndRewind();
        partial void OnShowOnlyOverTargetChanged(bool value) => NotifyFiltersAndRewind();
        partial void OnShowOnlyUncostedChanged(bool value) => NotifyFiltersAndRewind();
        partial void OnSortColumnChanged(FoodCostSort value) => NotifyFiltersAndRewind();
        partial void OnSortAscendingChanged(bool value) => NotifyFiltersAndRewind();

        // Filtering or sorting moves on top of a page that may no longer exist.
        private void NotifyFiltersAndRewind()
        {
            // Both sections rewind even when the change could only affect one of them.
            DishesPage = 1;
            ModifiersPage = 1;
            NotifyFilters();
        }

        private void NotifyFilters()
        {
            // Only the two filtered properties are notified. RowsOf, TotalRowsOf and PageOf are
            // methods, so the view gets fresh results by calling them again.
            _filteredDishesCache = _filteredModifiersCache = null;
            OnPropertyChanged(nameof(FilteredDishes));
            OnPropertyChanged(nameof(FilteredModifiers));
        }

        /// <summary>Deletes a row's own recipe; false (with the API error) when it fails.</summary>
        public async Task<bool> DeleteRecipeAsync(FoodCostRow row)
        {
            // DeleteError is not touched on this path, so it keeps whatever value it had before.
            if (!CanManage || !row.HasOwnRecipe) return false;   // tampered call — the contract would refuse
            IsDeleting = true;
            DeleteError = null;
            // Deletes by the row's target type and id. The loaded rows still show the recipe until
            // LoadAsync runs again.
            var result = await _recipes.DeleteAsync(row.TargetType, row.TargetId);
            IsDeleting = false;
            if (result.IsSuccess) return true;
            DeleteError = result.ErrorMessage;
            return false;
        }

        /// <summary>Dishes (simple, and one row per variant) and per-unit modifiers, with the food cost %.</summary>
        public async Task LoadAsync()
        {
            IsLoading = true;
            Error = null;

            // All three requests start before the await, so they run concurrently. WhenAll then
            // waits for every one of them.
            var recipesTask = _recipes.GetAllAsync();
            var itemsTask = _offerItems.GetAllAsync(includeInactive: true);
            var modifiersTask = _modifiers.GetAllAsync();
            await Task.WhenAll(recipesTask, itemsTask, modifiersTask);

            // A failure in recipes or items stops the load with that error and leaves the earlier
            // Dishes and ModifierRows in place.
            if (!recipesTask.Result.IsSuccess) { Error = recipesTask.Result.ErrorMessage; IsLoading = false; return; }
            if (!itemsTask.Result.IsSuccess) { Error = itemsTask.Result.ErrorMessage; IsLoading = false; return; }

            // A null payload counts as empty. If one target has several recipes, the first one
            // returned wins.
            var byTarget = (recipesTask.Result.Data ?? [])
                .GroupBy(r => (r.TargetType, r.TargetId))
                .ToDictionary(g => g.Key, g => g.First());

            Dishes = BuildDishes(itemsTask.Result.Data ?? [], byTarget);
            // A failed modifier request is not reported. The modifier section just comes out
            // empty.
            ModifierRows = modifiersTask.Result.IsSuccess
                ? BuildModifiers(modifiersTask.Result.Data ?? [], byTarget)
                : [];

            IsLoading = false;
            // Raised after IsLoading is false, so IsEmpty is recalculated against the finished
            // load.
            NotifyLoaded();
        }

        /// <summary>Composite dishes cost through their recipe too (complex plate cost — sum of the linked offers' plate costs).</summary>
        private List<FoodCostRow> BuildDishes(
            List<OfferItemDto> items, Dictionary<(RecipeTargetType, Guid), RecipeDto> byTarget)
        {
            var rows = new List<FoodCostRow>();
            foreach (var item in items)
            {
                // An item with variants gets one row per variant and no row of its own. A variant
                // without its own recipe borrows the item's recipe but keeps HasOwnRecipe false,
                // so DeleteRecipeAsync refuses it.
                if (item.Variants.Count > 0)
                {
                    foreach (var variant in item.Variants)
                    {
                        var itemRecipe = byTarget.GetValueOrDefault((RecipeTargetType.OfferItemVariant, variant.Id));
                        rows.Add(Row(RecipeTargetType.OfferItemVariant, variant.Id,
                            $"{item.Name} — {variant.Name}", variant.Price,
                            itemRecipe ?? byTarget.GetValueOrDefault((RecipeTargetType.OfferItem, item.Id)),
                            hasOwnRecipe: itemRecipe is not null));
                    }
                }
                else
                {
                    var ownRecipe = byTarget.GetValueOrDefault((RecipeTargetType.OfferItem, item.Id));
                    // EffectivePrice is preferred and falls back to Price. When ComplexCost
                    // returns null, Row falls back to the item's own recipe plate cost.
                    rows.Add(Row(RecipeTargetType.OfferItem, item.Id, item.Name,
                        item.EffectivePrice ?? item.Price,
                        ownRecipe, rolledUpCost: ComplexCost(item, ownRecipe, byTarget)));
                }
            }
            return rows;
        }

        /// <summary>Build-to-order cost = own manual cost + Σ linked offers' plate costs × qty; null while the own cost is unknown.</summary>
        private static decimal? ComplexCost(OfferItemDto item, RecipeDto? ownRecipe,
            Dictionary<(RecipeTargetType, Guid), RecipeDto> byTarget)
        {
            // An item with no components is not composite, so the caller uses its own recipe cost
            // instead.
            if ((item.Components?.Count ?? 0) == 0) return null;
            // A recipe that exists but has no plate cost makes the total unknown. With no own
            // recipe at all, the base cost is 0.
            if (ownRecipe is not null && ownRecipe.PlateCost is null) return null;
            decimal total = ownRecipe?.PlateCost ?? 0;
            foreach (var component in item.Components!)
            {
                // Only each child's OfferItem recipe is looked up, and one child without a cost
                // makes the whole total null. For example, an own cost of 1.50 plus child A at
                // 2.00 × 2 plus child B at 0.80 × 1 gives 6.30.
                var child = byTarget.GetValueOrDefault((RecipeTargetType.OfferItem, component.ChildOfferItemId))?.PlateCost;
                if (child is null) return null;
                total += child.Value * component.Quantity;
            }
            return total;
        }

        /// <summary>
        /// Modifiers marked for internal usage are skipped. Percent modifiers get a null price
        /// because they have no fixed amount.
        /// </summary>
        private List<FoodCostRow> BuildModifiers(
            List<ModifierDto> modifiers, Dictionary<(RecipeTargetType, Guid), RecipeDto> byTarget) =>
            modifiers.Where(m => !m.IsInternalUsage)
                .Select(m => Row(RecipeTargetType.Modifier, m.Id, m.Name,
                    m.IsPercent ? null : m.Price,
                    byTarget.GetValueOrDefault((RecipeTargetType.Modifier, m.Id))))
                .ToList();

        /// <summary>
        /// A rolled-up cost replaces the recipe's plate cost and marks the source as Calculated.
        /// With neither a rolled-up cost nor a recipe, the source is None. When hasOwnRecipe isn't
        /// passed, it becomes whether any recipe was supplied. The target percent is copied when
        /// the row is built, so a later change to it only shows after the next load.
        /// </summary>
        private FoodCostRow Row(RecipeTargetType targetType, Guid targetId, string name, decimal? price,
            RecipeDto? recipe, decimal? rolledUpCost = null, bool? hasOwnRecipe = null) => new(
            targetType, targetId, name, price,
            rolledUpCost ?? recipe?.PlateCost,
            rolledUpCost is not null ? PlateCostSource.Calculated : recipe?.CostSource ?? PlateCostSource.None,
            recipe?.IsCostEstimated ?? false,
            TargetFoodCostPercent,
            hasOwnRecipe ?? recipe is not null);

        /// <summary>Refreshes every view hook after a load.</summary>
        private void NotifyLoaded()
        {
            // The cache is cleared first, and then the aggregate properties that are notified
            // nowhere else are raised.
            NotifyFilters();
            OnPropertyChanged(nameof(UncostedCount));
            OnPropertyChanged(nameof(OverTargetCount));
            OnPropertyChanged(nameof(AverageFoodCostPercent));
            OnPropertyChanged(nameof(IsEmpty));
        }
    }
}
