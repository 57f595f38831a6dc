using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Order;
using DraneTro.Core.Services.Catalog;
using DraneTro.Core.Services.Localization;
using DraneTro.Core.Services.Modules;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class OrderEntryViewModel
{
    // ── Catalogue : sections / sous-catégories / plats ─────────────────

    public IReadOnlyList<CategoryWithItemsDto> Categories => _categories;

    /// <summary>The texts and the module settings the catalogue rows read.</summary>
    internal ILocalizationService Loc => _localization;

    internal ModuleService Modules => _modules;

    /// <summary>
    /// Fills the items for a section pick, unless a newer pick was made meanwhile; that one fills
    /// its own.
    /// </summary>
    private Task FillItems(int asked)
    {
        if (asked == _itemsAsked) RebuildItems();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Returns an empty string both for a null id and for an id not found among the loaded units,
    /// so callers can concatenate without checks.
    /// </summary>
    internal string UnitAbbreviation(Guid? unitId)
    {
        if (unitId is not { } id) return string.Empty;
        return _units.FirstOrDefault(u => u.Id == id)?.Abbreviation ?? string.Empty;
    }

    /// <summary>
    /// Leaves the previous unit list in place when the call fails or returns no data.
    /// </summary>
    private async Task LoadUnitsAsync()
    {
        var units = await _measurementUnitService.GetAllAsync();
        if (units?.IsSuccess == true && units.Data is { } list) _units = list;
    }

    internal void ApplySectionCardWidth()
    {
        // The same width is pushed to every section, so the split layout and the narrow layout
        // never mix card sizes.
        double width = IsSplitLayout ? SectionCardSize : SectionCardSizeNarrow;
        foreach (var section in Sections) section.CardWidth = width;
    }

    public bool IsListMode => MenuViewMode == MenuViewMode.List;

    public bool IsCardsMode => MenuViewMode == MenuViewMode.Cards;

    /// <summary>
    /// Cards are shown only in split layout; every other combination falls back to the list.
    /// </summary>
    public bool IsItemGridVisible => IsSplitLayout && IsCardsMode;

    public bool IsItemListVisible => !IsItemGridVisible;

    [RelayCommand]
    private void ShowListMode() => MenuViewMode = MenuViewMode.List;

    [RelayCommand]
    private void ShowCardsMode() => MenuViewMode = MenuViewMode.Cards;

    /// <summary>
    /// Feeds the section grid from an already-resolved catalogue. Instant, no IO.
    /// </summary>
    public void SetCatalog(IReadOnlyList<CategoryWithItemsDto> categories)
    {
        // Replaces the catalogue in place and drops any selection, because the old category
        // objects are not looked up by id here.
        _categories.Clear();
        _categories.AddRange(categories);
        // Cleared so the lookup is rebuilt from the new categories on next use.
        _alcoholLookup = null;      // catalogue changed, so might the lookup
        _selectedCategory = null;
        _selectedSubcategory = null;
        RebuildSections();
        RebuildItems(forceRowRefresh: false);
        // Set after both rebuilds so a preload arriving later sees the catalogue as ready and
        // returns early.
        _catalogReady = true;
        IsCatalogLoading = false;
        OnPropertyChanged(nameof(IsCatalogEmpty));
        OnPropertyChanged(nameof(IsRibbonVisible));
    }

    /// <summary>
    /// Brings a visit's data across from the model that disposable navigation
    /// throws away, so an order switch does not re-download the catalogue.
    /// </summary>
    public void AdoptCatalogFrom(OrderEntryViewModel previous)
    {
        _categories.Clear();
        _categories.AddRange(previous._categories);
        _alcoholLookup = null;
        // Units and floor plans are shared by reference with the previous model rather than
        // reloaded.
        _units = previous._units;
        _floorPlans = previous._floorPlans;
        _selectedCategory = previous._selectedCategory;
        _selectedSubcategory = previous._selectedSubcategory;

        // The collections themselves are taken over, so every row is moved
        // onto this model first.
        foreach (var section in previous.Sections)  section.Reparent(this);
        // Each row must point at this model before the collections are handed over, or commands on
        // old rows would act on the discarded model.
        foreach (var item in previous.Items)        item.Reparent(this);
        Sections = previous.Sections;
        Items = previous.Items;
        ItemsHeader = previous.ItemsHeader;
        MenuViewMode = previous.MenuViewMode;
        IsSplitLayout = previous.IsSplitLayout;
        IsHeightSqueezed = previous.IsHeightSqueezed;
        DeferToNextFrame = previous.DeferToNextFrame;

        // An empty catalogue is never counted as ready, so a later preload still fetches one.
        _catalogReady = previous._catalogReady && _categories.Count > 0;
        IsCatalogLoading = !_catalogReady;

        IsCheckPending = true;
        // A search result, stale rows or an empty list cannot be reused, so the rows are rebuilt
        // from the adopted categories.
        if (previous.IsSearching || previous.AreItemsStale || Items.Count == 0)
            RebuildItems();

        OnPropertyChanged(nameof(HasItems));
        OnPropertyChanged(nameof(IsCatalogEmpty));
        OnPropertyChanged(nameof(IsRibbonVisible));
    }

    /// <summary>
    /// Fetches the catalogue ahead of time. No-op when the catalogue is
    /// already here; otherwise the result is merged via
    /// <see cref="MergeCatalog"/> on the UI thread.
    /// </summary>
    public async Task PreloadCatalogAsync()
    {
        // Skips the network call when SetCatalog or AdoptCatalogFrom already filled the catalogue.
        if (_catalogReady) return;

        // Captured before the await; if a newer initialisation bumps the generation meanwhile, the
        // result is dropped in Merge.
        int generation = Volatile.Read(ref _initGeneration);
        var catalog = await _catalogProvider.GetAsync();
        if (catalog.Units is { } units) _units = units;
        else await LoadUnitsAsync();
        // Categories without items are dropped so the section grid shows no empty tiles.
        List<CategoryWithItemsDto>? cats =
            catalog.Categories?
                   .Where(c => c.Items.Count > 0)
                   .ToList();
        // A missing category list leaves the current catalogue untouched rather than clearing it.
        if (cats is null) return;

        void Merge()
        {
            if (Volatile.Read(ref _initGeneration) != generation) return;
            MergeCatalog(cats, forceRowRefresh: false);
            _catalogReady = cats.Count > 0;
            IsCatalogLoading = false;
        }

        // Runs inline on the UI thread, otherwise it is queued there, since the collections are
        // bound to the view.
        if (_ui.IsMainThread) Merge();
        else _ui.BeginInvoke(Merge);
    }

    /// <summary>
    /// Merges a fresh catalogue into a visible screen. Selection is restored
    /// by id (rows are rebuilt from the new objects, so reference match would
    /// lose them).
    /// </summary>
    private void MergeCatalog(List<CategoryWithItemsDto> cats, bool forceRowRefresh)
    {
        // Ids are taken before the list is cleared; the old objects are not in the new list.
        var categoryId    = _selectedCategory?.Id;
        var subcategoryId = _selectedSubcategory?.Id;

        _categories.Clear();
        _categories.AddRange(cats);
        _alcoholLookup = null;

        _selectedCategory = categoryId is { } cid
            ? _categories.FirstOrDefault(c => c.Id == cid)
            : null;
        // The subcategory is searched only inside the restored category, so it is null when that
        // category disappeared.
        _selectedSubcategory = subcategoryId is { } sid
            ? _selectedCategory?.Subcategories.FirstOrDefault(s => s.Id == sid)
            : null;

        RebuildSections(merge: true);
        RebuildItems(merge: true, forceRowRefresh: forceRowRefresh);
        OnPropertyChanged(nameof(IsCatalogEmpty));
        OnPropertyChanged(nameof(IsRibbonVisible));
    }

    /// <summary>
    /// Folds a refresh into the visit. Units only land when their content
    /// actually changed; the merge itself runs on the UI thread.
    /// </summary>
    private void ApplyRefreshedCatalog(CatalogResult fresh, int generation)
    {
        var cats = fresh.Categories?.Where(c => c.Items.Count > 0).ToList();
        if (cats is null) return;

        var units = fresh.Units;
        // Units are replaced only when their content differs, sparing a redraw for an identical
        // refresh.
        bool unitsChanged = units is not null
            && !DraneTro.Core.Services.Sync.ContentFingerprint.Same(_units, units);

        // Units are assigned inside ApplyRefresh so a superseded refresh never overwrites them.
        void Apply() => ApplyRefresh(generation, cats, unitsChanged, units);

        if (_ui.IsMainThread) Apply();
        else _ui.BeginInvoke(Apply);
    }

    /// <summary>
    /// Does the task complete before <paramref name="cap"/> runs out?
    /// </summary>
    private static async Task<bool> CompletesWithinAsync(Task task, TimeSpan cap)
    {
        try
        {
            await task.WaitAsync(cap);
            return true;
        }
        catch (Exception)
        {
            // A timeout or fault returns false, unless the task finished successfully right as the
            // wait gave up.
            return task.IsCompletedSuccessfully;
        }
    }

    /// <summary>
    /// Redraws the prices once the currency data has landed.
    /// </summary>
    private async Task RedrawPricesWhenCurrencyLandsAsync(Task currencyTask, int generation)
    {
        // A failed currency load leaves the prices as they are.
        try { await currencyTask; }
        catch (Exception) { return; }       // nothing landed

        void Redraw() => RedrawPrices(generation);

        if (_ui.IsMainThread) Redraw();
        else _ui.BeginInvoke(Redraw);
    }

    /// <summary>
    /// Applies the floor plan and the discount cards when they arrive,
    /// awaited in the background so the first paint does not wait on them.
    /// </summary>
    private async Task ApplyReferenceDataWhenLoadedAsync(
        Task<Services.Sync.TmsLayout> tablesTask,
        Task<List<DiscountCardDto>>   cardsTask,
        int generation)
    {
        // Failures are swallowed here and checked per task below, so one failed load does not
        // discard the other.
        try { await Task.WhenAll(tablesTask, cardsTask); }
        catch { }

        var floorPlans = tablesTask.IsCompletedSuccessfully ? tablesTask.Result?.FloorPlans : null;
        // Only active discount cards reach the screen; a failed load passes null.
        var cards = cardsTask.IsCompletedSuccessfully
            ? cardsTask.Result?.Where(c => c.IsActive).ToList()
            : null;

        void Apply()
        {
            if (Volatile.Read(ref _initGeneration) != generation) return;
            _floorPlans = floorPlans;
            ApplyReferenceData(cards);
        }

        if (_ui.IsMainThread) Apply();
        else _ui.BeginInvoke(Apply);
    }
}
