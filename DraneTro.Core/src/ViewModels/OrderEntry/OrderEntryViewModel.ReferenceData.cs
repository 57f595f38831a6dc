using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Order;
using DraneTro.Core.Ordering;
using DraneTro.Core.Services.Sync;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class OrderEntryViewModel : ObservableObject
{
    /// <summary>Loads the screen: catalogue, drafts and reference data.</summary>
    public Task InitializeAsync() => LoadEverythingAsync();

    /// <summary>
    /// Starts the table, discount and currency lookups in parallel, awaits only the catalogue and
    /// draft work, and hands the slower results to background continuations tagged with this run's
    /// generation.
    /// </summary>
    private async Task LoadEverythingAsync()
    {
        RefreshRows();
        // Внутренний драфт привязывается к ВОШЕДШЕМУ сотруднику ОДИН раз — на первом входе (§2).
        if (!_draftOwnerFixed && _profile.CurrentUser?.Id is { } owner) { _draftOwner = owner; _draftOwnerFixed = true; }
        if (_draftOwner is { } holder) _draftStore.HoldLive(holder, this);
        if (!_catalogReady) IsCatalogLoading = true;          // §5 «загрузка»: пустая матрица не должна появляться молча
        IsCheckPending = true;                                // стол: справки счёта ещё нет — плейсхолдер вместо «свободен» (§8)
        LoadError = null;
        // Each call bumps the generation, so background results tagged with an older number can be
        // recognised by the continuations.
        var generation = Interlocked.Increment(ref _initGeneration);   // дедуп фоновых справочников от устаревших инициализаций (§8 d15)
        var tablesTask = TablesModuleOn
            ? Task.Run(async () =>
            {
                try
                {
                    // Any exception yields null rather than failing the whole load.
                    return await _tableLayout.GetAsync().ConfigureAwait(false);
                }
                catch (Exception) { return null; }
            })
            : Task.FromResult<TmsLayout?>(null);
        // Скидки — в том же параллельном пакете: плашка строится по готовности (ApplyReferenceDataWhenLoadedAsync).
        var discountsTask = IsDiscountVisible
            ? Task.Run(_discountCards.GetAsync)
            : Task.FromResult<List<DiscountCardDto>?>(null);
        // Валюта — тоже параллельно: если не успеет за CurrencyLookupTimeout, цены перерисуются по её приходу.
        var lookupTask = _organizationService is null ? Task.CompletedTask : Task.Run(() => _modules.EnsureOrgLoadedAsync(_organizationService));
        var catalog = await _catalogProvider.GetAsync(fresh =>
        {
            ApplyRefreshedCatalog(fresh, generation);
            return Task.CompletedTask;
        });
        var unitsChanged = false;                             // каталог пришёл — единицы читаются ОТСЮДА
        if (catalog.Units is { } units)
        {
            // A unit change is reported only after the catalogue was already ready, so the first
            // load never counts as a change; ContentFingerprint compares contents, not references.
            unitsChanged = _catalogReady && !ContentFingerprint.Same<IReadOnlyList<MeasurementUnitDto>>(_units, units);
            _units = units;
        }
        else if (!_catalogReady) await LoadUnitsAsync();
        // The menu the provider already has goes on screen before the drafts are read.
        if (catalog.Categories?.Where(c => c.Items.Count > 0).ToList() is { } cached)
        {
            void showCached() => ShowCachedCatalog(generation, cached);
            if (_ui.IsMainThread) showCached();
            else _ui.BeginInvoke(showCached);
        }
        if (_draftOwner is { } own)            // восстановление раздач этого владельца сервером
            try { await _draftStore.AdoptServerLeftoversAsync(own, _profile.OrganizationSlug); }
            catch (Exception) { /* адопт не выполнен — локальные регистры прошлой сессии без изменений; догонит при следующей загрузке */ }
        var draft = await LoadOwnDraftAsync();   // сохранённое состояние ЭТОГО владельца: свежий вход → пусто (§2)
        _carriedLeftovers = draft?.OtherOrganizations?.ToList() ?? new();
        // Драфт другого заведения: его раздачи переносятся в срез «чужих», сам драфт сбрасывается.
        if (draft is not null && !draft.BelongsTo(_profile.OrganizationSlug))
        {
            // Leftovers are filed under the other organisation only when its slug is known;
            // precheck orders join them as abandoned with HandedOver false.
            if (!string.IsNullOrEmpty(draft.OrganizationSlug))
                _carriedLeftovers = OrderDraftForeign.With(_carriedLeftovers, draft.OrganizationSlug!, (draft.AbandonedOrders ?? Array.Empty<OrderDraftAbandoned>())
                    .Concat((draft.PrecheckOrders ?? Array.Empty<OrderDraftPrecheck>())
                        .Select(p => new OrderDraftAbandoned(p.OrderId, DateTime.UtcNow, p.KitchenPrinted, false))).ToList());   // Pending в «чужих» не живёт
            // The foreign draft is replaced by a stub that keeps only the carried slices, or
            // deleted when none remain.
            await SaveOwnDraftAsync(_carriedLeftovers.Count > 0
                ? new OrderDraft(Array.Empty<OrderDraftCheck>(), _activeTabId, _selectedOrderType, null, null, null, null, DateTime.UtcNow,
                    OrganizationSlug: _profile.OrganizationSlug, OtherOrganizations: _carriedLeftovers)
                : null);
            draft = null;
        }
        var carriedCount = _carriedLeftovers.Count;
        // Slices for the current organisation are turned into local abandoned orders, then removed
        // so they are not carried twice.
        foreach (var o in _carriedLeftovers.Where(c => c.BelongsTo(_profile.OrganizationSlug)).SelectMany(c => c.Orders)) Abandon(o.OrderId, o.SinceUtc, o.KitchenPrinted, o.HandedOver);   // свои: уже пробито → Abandoned (§2)
        _carriedLeftovers.RemoveAll(c => c.BelongsTo(_profile.OrganizationSlug));   // своё перенесено
        var leftoversMoved = _carriedLeftovers.Count != carriedCount;
        if (draft?.PendingOrderId is { } restoredPending)   // pending прошлой сессии
        {
            _unreleased = (restoredPending, draft.PendingCheckId ?? draft.ActiveCheckId);
            _restoredPendingOrderId = restoredPending;
        }
        foreach (var o in draft?.AbandonedOrders ?? Array.Empty<OrderDraftAbandoned>()) Abandon(o.OrderId, o.SinceUtc, o.KitchenPrinted, o.HandedOver);
        bool keepPendingOnly = false;  // сохранять драфт только если есть незакрытый pending / Abandoned / чужие срезы
        // A stale or empty draft is dropped, but its precheck orders are first abandoned so they
        // are not lost; the draft file survives only if a pending, abandoned or foreign order
        // still needs it.
        if (draft is not null && (draft.IsStale || draft.IsEmpty))
        {
            foreach (var p in draft.PrecheckOrders ?? Array.Empty<OrderDraftPrecheck>()) Abandon(p.OrderId, null, p.KitchenPrinted);   // осиротевшая Precheck-раздача (§5.2 п.3)
            keepPendingOnly = _unreleased is not null || _abandonedOrders.Count > 0 || _carriedLeftovers.Count > 0;
            if (!keepPendingOnly) await SaveOwnDraftAsync(null);
            draft = null;
        }
        ReleaseOutcome? restoredOutcome = null;
        if (_unreleased is { } r)
            restoredOutcome = await AskAboutRestoredOrderAsync(r.OrderId);
        // Waits only up to CurrencyLookupTimeout; on false, prices are redrawn later when the
        // currency arrives.
        var currencyForDiscounts = await CompletesWithinAsync(lookupTask, CurrencyLookupTimeout);
        // Categories with no items are left out.
        var cats = catalog.Categories?.Where(c => c.Items.Count > 0).ToList();   // только категории, в которых есть позиции
        void runTail()
        {
            FinishLoad(generation, cats, catalog, unitsChanged, draft, keepPendingOnly, leftoversMoved, restoredOutcome);
        }
        if (_ui.IsMainThread) runTail();
        else _ui.BeginInvoke(runTail);
        _ = ApplyReferenceDataWhenLoadedAsync(tablesTask, discountsTask, generation);
        if (!currencyForDiscounts) _ = RedrawPricesWhenCurrencyLandsAsync(lookupTask, generation);
    }
}
