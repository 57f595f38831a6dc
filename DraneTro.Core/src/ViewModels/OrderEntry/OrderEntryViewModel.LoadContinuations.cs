/*
 * UI-thread continuations for the order-entry screen's background loads, plus pure functions that
 * edit a stored order draft. Each apply method first compares a generation or session number
 * captured when the work started with the current field (_initGeneration, _previewGeneration,
 * _manageSession), so late results from an older load are dropped. Catalogue loading can finish
 * twice: ShowCachedCatalog or ApplyRefresh may fill the menu early, and FinishLoad then merges or
 * replaces it. _catalogReady and _catalogRefreshedFor record what has already been applied.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Order;
using DraneTro.Core.Services.Catalog;
using DraneTro.Core.Services.Sync;
using DraneTro.Core.Ordering;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class OrderEntryViewModel : ObservableObject
{
    /// <summary>The draft edit that drops a sent check (<see cref="ForgetSentCheckAsync"/>).</summary>
    private static Func<OrderDraft?, OrderDraft?> WithoutSentCheck(Guid tabId, string slug) => stored =>
    {
        // A missing draft, or one that does not belong to this slug, passes through untouched.
        if (stored == null || !stored.BelongsTo(slug))
        {
            return stored;
        }
        // Removes the check whose id matches tabId; when nothing refers to it, the
        // original instance is returned so callers can tell no write is needed.
        var kept = stored.Checks.Where(c => c.Id != tabId).ToList();
        // The pending order is cleared only when one exists and it was opened from the check being
        // removed.
        var dropped = stored.PendingOrderId.HasValue && stored.PendingCheckId == tabId;
        // Returning the same instance when no check, pending order or precheck refers to tabId
        // lets callers detect a no-op by reference.
        if (kept.Count == stored.Checks.Count && !dropped && stored.PrecheckOrders?.Any(p => p.CheckId == tabId) != true)
        {
            return stored;
        }
        // Precheck orders of the removed check become abandoned entries stamped with the current
        // UTC time, keeping their kitchen-printed flag.
        var leftovers = (stored.PrecheckOrders ?? Array.Empty<OrderDraftPrecheck>())
            .Where(p => p.CheckId == tabId)
            .Select(p => new OrderDraftAbandoned(p.OrderId, DateTime.UtcNow, p.KitchenPrinted, false));
        // DistinctBy keeps the first occurrence, so an already abandoned entry wins over a new one
        // with the same OrderId.
        var abandoned = (stored.AbandonedOrders ?? Array.Empty<OrderDraftAbandoned>()).Concat(leftovers).DistinctBy(a => a.OrderId).ToList();
        var trimmed = stored with
        {
            Checks = kept,
            PendingOrderId = dropped ? null : stored.PendingOrderId,
            PendingCheckId = dropped ? null : stored.PendingCheckId,
            PrecheckOrders = stored.PrecheckOrders?.Where(p => p.CheckId != tabId).ToList(),
            AbandonedOrders = abandoned.Count > 0 ? abandoned : null,
        };
        // Null means the draft should be deleted: nothing is left locally and no server-side
        // leftovers remain to settle.
        return trimmed.IsEmpty && !trimmed.HasServerLeftovers ? null : trimmed;
    };

    /// <summary>The fetched order of a preview (<see cref="RefreshPreviewOrderAsync"/>).</summary>
    private void ShowPreviewOrder(int preview, OrderDto order)
    {
        // Drops a fetch that finished after preview mode was left or after a newer preview
        // started.
        if (!IsPreviewMode || preview != _previewGeneration) return;
        _previewOrder = order;
        // Main lines come before modifier lines, and cancelled lines sort after active ones.
        // OrderBy is stable, so server order is kept otherwise. Example: [modifier A, cancelled B,
        // C] becomes C, B, A.
        PreviewItems = new ObservableCollection<PreviewItemRow>(order.Items.OrderBy(i => i.IsModifierLine ? 1 : 0).ThenBy(i => i.Status == OrderItemStatus.Cancelled ? 1 : 0)
            .Select(i => new PreviewItemRow(this, i.Id, i.Name, i.Notes, i.TotalPrice, i.Quantity, i.Status)));
    }

    /// <summary>The draft edit that puts a precheck hold back (<see cref="RestoreHoldAsync"/>).</summary>
    private static Func<OrderDraft?, OrderDraft?> WithPrecheckHold(OrderDraftPrecheck hold, string slug) => stored =>
        stored is not null && stored.BelongsTo(slug)
            ? stored with { PrecheckOrders =
                (stored.PrecheckOrders ?? Array.Empty<OrderDraftPrecheck>()).Where(p => p.CheckId != hold.CheckId).Append(hold).ToList() }
            : stored;

    /// <summary>The catalogue as the provider had it, shown before the rest of the load.</summary>
    private void ShowCachedCatalog(int generation, List<CategoryWithItemsDto> cats)
    {
        // The cached menu is used only if no catalogue is shown yet, the view is still attached
        // and this is the current load.
        if (_catalogReady || _detached || generation != _initGeneration) return;
        _categories.Clear();
        _categories.AddRange(cats);
        _alcoholLookup = null;
        RebuildSections(false);
        RebuildItems(false, false);
        _catalogReady = true;
        // The menu is visible but the draft and the rest of the load are still pending; FinishLoad
        // clears this flag.
        IsCheckPending = true;
        IsCatalogLoading = false;
        OnPropertyChanged(nameof(IsRibbonVisible));
        OnPropertyChanged(nameof(IsCatalogEmpty));
    }

    /// <summary>A refresh of the catalogue (<see cref="ApplyRefreshedCatalog"/>).</summary>
    private void ApplyRefresh(int generation, List<CategoryWithItemsDto> cats, bool unitsChanged, List<MeasurementUnitDto>? units)
    {
        if (generation != _initGeneration || _detached)
        {
            return;
        }
        // Marks this generation as already applied so FinishLoad does not merge the same catalogue
        // again.
        _catalogRefreshedFor = generation;
        // Units are replaced only when the refresh reports a change, and the new value may be
        // null.
        if (unitsChanged)
        {
            _units = units;
        }
        MergeCatalog(cats, unitsChanged);
        _catalogReady = true;
        LoadError = null;
    }

    /// <summary>The last step of <see cref="LoadEverythingAsync"/>, on the UI thread.</summary>
    private void FinishLoad(int generation, List<CategoryWithItemsDto>? cats, CatalogResult catalog, bool unitsChanged,
        OrderDraft? draft, bool keepPendingOnly, bool leftoversMoved, ReleaseOutcome? restoredOutcome)
    {
        // A failed fetch shows an error only when no cached or refreshed menu is already on
        // screen; a fixed message is used if the result carries none.
        if (cats == null)
        {
            if (!_catalogReady)
            {
                LoadError = catalog.Error ?? "Failed to load the menu.";
            }
        }
        else if (_catalogRefreshedFor != generation && !_detached)
        {
            // An existing menu is merged in place; otherwise the categories are replaced and the
            // category and subcategory selections are reset.
            if (_catalogReady)
            {
                MergeCatalog(cats, unitsChanged);
            }
            else
            {
                _categories.Clear();
                _categories.AddRange(cats);
                _alcoholLookup = null;
                _selectedCategory = null;
                _selectedSubcategory = null;
                RebuildSections(false);
                RebuildItems(false, false);
            }
            _catalogReady = true;
        }
        // The remaining steps run whether or not the catalogue loaded.
        BuildOrderTypes();
        NotifyOrderTypeChanged();
        BuildTableRooms(_floorPlans);
        EnsureTabs();
        if (draft is not null)
        {
            RestoreDraft(draft);
        }
        _draftLoaded = true;
        // Writes the draft back when loading changed it, such as by keeping only the pending order
        // or moving leftovers.
        if (keepPendingOnly || leftoversMoved)
        {
            SaveDraft();
        }
        SettleAbandonedOrdersInBackground();
        // Runs only when a restore outcome and an unreleased order both exist; the task is not
        // awaited.
        if (restoredOutcome is { } outcome && _unreleased is { } pending)
        {
            _ = SettleRestoredOrderAsync(pending, outcome);
        }
        WireDiscount();
        IsCatalogLoading = false;
        IsCheckPending = false;
        OnPropertyChanged(nameof(IsDiscountVisible));
        OnPropertyChanged(nameof(IsCatalogEmpty));
        OnPropertyChanged(nameof(IsOrderTypeVisible));
        OnPropertyChanged(nameof(IsTableNumberVisible));
        OnPropertyChanged(nameof(IsPagerVisible));
        OnPropertyChanged(nameof(IsFieldsBarVisible));
        OnPropertyChanged(nameof(IsTablePickerVisible));
        OnPropertyChanged(nameof(SelectedTableLabel));
        OnPropertyChanged(nameof(IsReadyByVisible));
        OnPropertyChanged(nameof(HasMoreActions));
        OnPropertyChanged(nameof(IsMultiCheckVisible));
        OnPropertyChanged(nameof(IsApplyVisible));
        OnPropertyChanged(nameof(CanApply));
    }

    /// <summary>The prices once the currency landed (<see cref="RedrawPricesWhenCurrencyLandsAsync"/>).</summary>
    private void RedrawPrices(int generation)
    {
        // Volatile.Read picks up a generation bump from another thread; a stale or detached view
        // ignores the redraw.
        if (generation != Volatile.Read(in _initGeneration) || _detached)
        {
            return;
        }
        RebuildItems(false, false);
        // Each cart line re-raises its price because the displayed amounts depend on the currency
        // that just arrived.
        foreach (var line in Lines)
        {
            line.NotifyPriceChanged();
        }
        OnCartChanged();
    }

    /// <summary>The tables and discount cards once loaded (<see cref="ApplyReferenceDataWhenLoadedAsync"/>).</summary>
    private void ApplyReferenceData(List<DiscountCardDto>? cards)
    {
        BuildTableRooms(_floorPlans);
        // Compares by content so an unchanged card list raises no discount notification.
        if (!ContentFingerprint.Same(_discount.AvailableCards, cards))
        {
            _discount.AvailableCards = cards;
            NotifyDiscount();
        }
    }

    /// <summary>The full modifier list of the manage dialog (<see cref="LoadManageAllModsAsync"/>).</summary>
    private void ApplyManageAllMods(int session, ApiResult<List<ModifierDto>>? result, HashSet<Guid> shownIds)
    {
        // A result for an earlier opening of the manage dialog is ignored.
        if (session != _manageSession) return;
        if (result is { IsSuccess: true, Data: not null })
        {
            // Only modifiers that can attach to the item and are not already listed are added, in
            // DisplayOrder.
            foreach (var modifier in result.Data.Where(m => IsAttachableToItem(m) && !shownIds.Contains(m.Id)).OrderBy(m => m.DisplayOrder))
                _manageAllRows.Add(new ManageModifierRow(modifier, ShowsStockWarning(modifier), this));
        }
        else
        {
            // Covers a null result, a failed call, or a successful call with no data.
            ManageModsError = _localization["orders.manageMods.loadFailed"];
        }
        // The loading flag is cleared on both paths before the dialog is refreshed.
        ManageModsLoading = false;
        RefreshManage();
    }
}
