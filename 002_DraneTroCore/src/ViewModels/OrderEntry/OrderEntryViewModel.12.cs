using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Api.Core;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Ordering;
using Microsoft.AspNetCore.SignalR.Client;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.TMS;
using DraneTro.Core.Navigation;
using DraneTro.Core.Services;
using DraneTro.Core.Services.Catalog;
using DraneTro.Core.Services.Connectivity;
using DraneTro.Core.Services.Localization;
using DraneTro.Contracts.Auth;
using DraneTro.Core.Services.Orders;
using DraneTro.Core.Services.Sync;
using DraneTro.Core.Ordering;
using DraneTro.Core.Printing;
using DraneTro.Contracts.Printing;
using DraneTro.Core.ViewModels.KitchenTickets;
using DraneTro.Core.ViewModels.Main;
using DraneTro.Lib.Contracts.POSAPI.Response;
using DraneTro.Lib.Security;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class OrderEntryViewModel : ObservableObject
{
    private sealed partial class hy
    {
        internal OrderDraft deg(OrderDraft stored)
        {
            // A null draft, or one owned by another organization, passes through untouched so this
            // removal never touches other stores.
            if (stored == null || !stored.BelongsTo(slug))
            {
                return stored;
            }
            // Removes the check whose id matches def.tabId; when nothing refers to it, the
            // original instance is returned so callers can tell no write is needed.
            var kept = stored.Checks.Where(c => c.Id != def.tabId).ToList();
            // The pending order is dropped only when it is attached to the removed check; a
            // pending order on another check survives.
            var dropped = stored.PendingOrderId.HasValue && stored.PendingCheckId == def.tabId;
            if (kept.Count == stored.Checks.Count && !dropped && stored.PrecheckOrders?.Any(p => p.CheckId == def.tabId) != true)
            {
                return stored;
            }
            // Precheck orders of the removed check are not discarded but moved to the abandoned
            // list, keeping their kitchen-printed flag so they can still be settled on the server.
            var leftovers = (stored.PrecheckOrders ?? Array.Empty<OrderDraftPrecheck>())
                .Where(p => p.CheckId == def.tabId)
                .Select(p => new OrderDraftAbandoned(p.OrderId, DateTime.UtcNow, p.KitchenPrinted, false));
            // DistinctBy keeps the first entry per order id, so an order already abandoned keeps
            // its earlier timestamp instead of the new one.
            var abandoned = (stored.AbandonedOrders ?? Array.Empty<OrderDraftAbandoned>()).Concat(leftovers).DistinctBy(a => a.OrderId).ToList();
            var trimmed = stored with
            {
                Checks = kept,
                PendingOrderId = dropped ? null : stored.PendingOrderId,
                PendingCheckId = dropped ? null : stored.PendingCheckId,
                PrecheckOrders = stored.PrecheckOrders?.Where(p => p.CheckId != def.tabId).ToList(),
                AbandonedOrders = abandoned.Count > 0 ? abandoned : null,
            };
            // A draft with no checks left is stored as null only when no server-side leftovers
            // remain; otherwise it is kept so those orders are not lost.
            return trimmed.IsEmpty && !trimmed.HasServerLeftovers ? null : trimmed;
        }
    }

    private sealed class ia
    {
        public OrderEntryViewModel dek;
        public int preview;
        public OrderDto order;

        internal void del()
        {
            // Results that arrive after preview mode was left, or after a newer preview was
            // requested, are ignored so a slow response cannot overwrite the current preview.
            if (!dek.IsPreviewMode || preview != dek._previewGeneration) return;
            dek._previewOrder = order;
            // Main lines come before modifier lines and voided lines sink to the bottom; OrderBy
            // is stable, so the server order holds within each group.
            dek.PreviewItems = new ObservableCollection<PreviewItemRow>(order.Items.OrderBy(i => i.IsModifierLine ? 1 : 0).ThenBy(i => i.Status == OrderItemStatus.Cancelled ? 1 : 0)
                .Select(i => new PreviewItemRow(dek, i.Id, i.Name, i.Notes, i.TotalPrice, i.Quantity, i.Status)));
        }

        internal PreviewItemRow dem(OrderItemDto i)
        {
            return new PreviewItemRow(dek, i.Id, i.Name, i.Notes, i.TotalPrice, i.Quantity, i.Status);
        }
    }

    private sealed class ii
    {
        public OrderDraftPrecheck hold;
        public Func<OrderDraftPrecheck, bool> det;

        internal bool deu(OrderDraftPrecheck p)
        {
            return p.CheckId != hold.CheckId;
        }
    }

    private sealed class ij
    {
        public string slug;
        public OrderEntryViewModel.ii dev;

        internal OrderDraft dew(OrderDraft stored)
        {
            // Replaces any precheck entry for the same check with the new one, so each check has
            // at most one precheck order, appended last.
            return stored is not null && stored.BelongsTo(slug)
                ? stored with { PrecheckOrders =
                    (stored.PrecheckOrders ?? Array.Empty<OrderDraftPrecheck>()).Where(dev.det ?? (dev.det = new Func<OrderDraftPrecheck, bool>(dev.deu))).Append(dev.hold).ToList() }
                : stored;
        }
    }

    private sealed class ip
    {
        public OrderEntryViewModel dfb;
        public int generation;
        public List<CategoryWithItemsDto> cats;

        internal void dfc()
        {
            // Fills the menu only while the full catalog is not yet ready, the screen is still
            // attached and this load is the current one; a later full load wins.
            if (dfb._catalogReady || dfb._detached || generation != dfb._initGeneration) return;
            dfb._categories.Clear();
            dfb._categories.AddRange(cats);
            dfb._alcoholLookup = null;
            dfb.RebuildSections(false);
            dfb.RebuildItems(false, false);
            dfb._catalogReady = true;
            // The cached menu is shown but the check stays pending until the full load finishes.
            dfb.IsCheckPending = true;
            dfb.IsCatalogLoading = false;
            dfb.OnPropertyChanged(nameof(IsRibbonVisible));
            dfb.OnPropertyChanged(nameof(IsCatalogEmpty));
        }
    }

    private sealed class iq
    {
        public Guid c;
        public Guid sc;

        internal bool dfd(CategoryWithItemsDto x)
        {
            return x.Id == c;
        }

        internal bool dfe(SubcategoryDto x)
        {
            return x.Id == sc;
        }
    }

    private sealed class ir
    {
        public int generation;
        public OrderEntryViewModel dff;
        public bool unitsChanged;
        public List<MeasurementUnitDto> units;
        public List<CategoryWithItemsDto> cats;

        internal void dfg()
        {
            // A refresh from an older load or after detaching must not touch state.
            if (generation != dff._initGeneration || dff._detached)
            {
                return;
            }
            // Recording the generation tells the main completion step that this refresh already
            // merged the catalog, so it does not merge again.
            dff._catalogRefreshedFor = generation;
            if (unitsChanged)
            {
                // Units are replaced only when they changed, so existing references stay valid
                // otherwise.
                dff._units = units;
            }
            dff.MergeCatalog(cats, unitsChanged);
            dff._catalogReady = true;
            dff.LoadError = null;
        }
    }

    private sealed class it
    {
        public OrderEntryViewModel dfh;
        public int generation;
        public List<CategoryWithItemsDto> cats;
        public CatalogResult catalog;
        public bool unitsChanged;
        public DraneTro.Core.Ordering.OrderDraft draft;
        public bool keepPendingOnly;
        public bool leftoversMoved;
        public OrderEntryViewModel.ReleaseOutcome? restoredOutcome;
        public Func<OrderDraftForeign, bool> dfi;

        internal Task<TmsLayout> dfj()
        {
            return dfh.aoc.GetAsync();
        }

        internal Task<List<DiscountCardDto>> dfk()
        {
            return dfh.aof.GetAsync();
        }

        internal Task dfl()
        {
            return dfh.aoi.EnsureOrgLoadedAsync(dfh.aos);
        }

        internal Task dfm(CatalogResult fresh)
        {
            dfh.ApplyRefreshedCatalog(fresh, generation);
            return Task.CompletedTask;
        }

        internal bool dfn(OrderDraftForeign c)
        {
            return c.BelongsTo(dfh.aoj.OrganizationSlug);
        }

        internal bool dfo(OrderDraftForeign c)
        {
            return c.BelongsTo(dfh.aoj.OrganizationSlug);
        }

        internal void dfp()
        {
            // With no catalog, an error is shown only if nothing was ever displayed; a menu
            // already on screen stays usable.
            if (cats == null)
            {
                if (!dfh._catalogReady)
                {
                    dfh.LoadError = catalog.Error ?? "Failed to load the menu.";
                }
            }
            else if (dfh._catalogRefreshedFor != generation && !dfh._detached)
            {
                // An already shown menu is merged to keep the user's place; a first load resets
                // the selection instead.
                if (dfh._catalogReady)
                {
                    dfh.MergeCatalog(cats, unitsChanged);
                }
                else
                {
                    dfh._categories.Clear();
                    dfh._categories.AddRange(cats);
                    dfh._alcoholLookup = null;
                    dfh._selectedCategory = null;
                    dfh._selectedSubcategory = null;
                    dfh.RebuildSections(false);
                    dfh.RebuildItems(false, false);
                }
                dfh._catalogReady = true;
            }
            dfh.BuildOrderTypes();
            dfh.NotifyOrderTypeChanged();
            // Tables are built after the order types and before the tabs and draft restore, since
            // restoring a draft refers to tables and checks.
            dfh.BuildTableRooms(dfh._floorPlans);
            dfh.EnsureTabs();
            if (draft is not null)
            {
                dfh.RestoreDraft(draft);
            }
            // Set before saving so SaveDraft writes the restored state rather than an empty one.
            dfh._draftLoaded = true;
            // The trimmed draft is written back only when restoring dropped or moved something.
            if (keepPendingOnly || leftoversMoved)
            {
                dfh.SaveDraft();
            }
            dfh.SettleAbandonedOrdersInBackground();
            // Settling runs only when a restored outcome exists and an unreleased order is still
            // pending.
            if (restoredOutcome is { } outcome && dfh._unreleased is { } pending)
            {
                dfh.SettleRestoredOrderAsync(pending, outcome);
            }
            dfh.WireDiscount();
            dfh.IsCatalogLoading = false;
            dfh.IsCheckPending = false;
            dfh.OnPropertyChanged(nameof(IsDiscountVisible));
            dfh.OnPropertyChanged(nameof(IsCatalogEmpty));
            dfh.OnPropertyChanged(nameof(IsOrderTypeVisible));
            dfh.OnPropertyChanged(nameof(IsTableNumberVisible));
            dfh.OnPropertyChanged(nameof(IsPagerVisible));
            dfh.OnPropertyChanged(nameof(IsFieldsBarVisible));
            dfh.OnPropertyChanged(nameof(IsTablePickerVisible));
            dfh.OnPropertyChanged(nameof(SelectedTableLabel));
            dfh.OnPropertyChanged(nameof(IsReadyByVisible));
            dfh.OnPropertyChanged(nameof(HasMoreActions));
            dfh.OnPropertyChanged(nameof(IsMultiCheckVisible));
            dfh.OnPropertyChanged(nameof(IsApplyVisible));
            dfh.OnPropertyChanged(nameof(CanApply));
        }
    }

    private sealed class iu
    {
        public int generation;
        public OrderEntryViewModel dfq;

        internal void dfr()
        {
            // Volatile.Read is used because the generation can be bumped from another thread while
            // this runs.
            if (generation != Volatile.Read(in dfq._initGeneration) || dfq._detached)
            {
                return;
            }
            dfq.RebuildItems(false, false);
            // Prices may change with the rebuilt items, so each cart line and the cart totals are
            // refreshed.
            foreach (var line in dfq.Lines)
            {
                line.NotifyPriceChanged();
            }
            dfq.OnCartChanged();
        }
    }

    private sealed class iv
    {
        public int generation;
        public OrderEntryViewModel dfs;
        public List<FloorPlanDto> floorPlans;
        public List<DiscountCardDto> cards;

        internal void dft()
        {
            if (generation != dfs._initGeneration)
            {
                return;
            }
            dfs._floorPlans = floorPlans;
            dfs.BuildTableRooms(floorPlans);
            // Cards are reassigned only when their content differs, which avoids redundant
            // discount notifications.
            if (!ContentFingerprint.Same(dfs.aog.AvailableCards, cards))
            {
                dfs.aog.AvailableCards = cards;
                dfs.NotifyDiscount();
            }
        }
    }

    private sealed class jg
    {
        public int session;
        public OrderEntryViewModel dgj;
        public ApiResult<List<ModifierDto>> result;
        public HashSet<Guid> shownIds;
        public Func<ModifierDto, bool> dgk;

        internal void dgl()
        {
            // A response from an earlier manage session is dropped so it cannot add rows to a
            // newer list.
            if (session != dgj._manageSession) return;
            if (result is { IsSuccess: true, Data: not null })
            {
                // Modifiers already shown on the item and those that cannot attach are skipped;
                // the rest follow DisplayOrder.
                foreach (var modifier in result.Data.Where(m => dgj.IsAttachableToItem(m) && !shownIds.Contains(m.Id)).OrderBy(m => m.DisplayOrder))
                    dgj._manageAllRows.Add(new ManageModifierRow(modifier, dgj.ShowsStockWarning(modifier), dgj));
            }
            else
            {
                dgj.ManageModsError = dgj.Localization["orders.manageMods.loadFailed"];
            }
            dgj.ManageModsLoading = false;
            dgj.RefreshManage();
        }

        internal bool dgm(ModifierDto m)
        {
            return dgj.IsAttachableToItem(m) && !shownIds.Contains(m.Id);
        }
    }
}
