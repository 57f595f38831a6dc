
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Printer;
using DraneTro.Core.Ordering;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class OrderEntryViewModel
{
    /// <summary>
    /// Builds the draft of everything on screen, or returns null when there are no lines and no
    /// server-side bookkeeping to keep.
    /// </summary>
    public OrderDraft? CaptureDraft()
    {
        // The active check is mirrored on demand — checks' lines are otherwise only
        // snapshotted on tab switches.
        SnapshotActiveTab();

        // With no tabs the on-screen lines are saved as one unnamed check, with any other stored
        // checks saved unnamed after it.
        // Otherwise each tab's stored lines are used, and a tab with no stored lines saves as an
        // empty check.
        var checks = Tabs.Count == 0

            // Single-check mode keeps its lines under the active tab id.
            ? new List<OrderDraftCheck>
            {
                new(_activeTabId, string.Empty,
                    Lines.Select(ToDraftLine).ToList(), CourseBreaksOf(_activeTabId))
            }
            .Concat(_tabLines
                .Where(kv => kv.Key != _activeTabId)
                .Select(kv => new OrderDraftCheck(kv.Key, string.Empty,
                    kv.Value.Select(ToDraftLine).ToList(), CourseBreaksOf(kv.Key))))
            .ToList()
            : Tabs.Select(t => new OrderDraftCheck(
                t.Id,
                t.Name,
                _tabLines.TryGetValue(t.Id, out var l) ? l.Select(ToDraftLine).ToList() : [],
                CourseBreaksOf(t.Id)))
                .ToList();

        // The previewed bill is already sent: it is left out of the draft.
        if (IsPreviewMode)
        {
            // This can leave the list empty. The draft then depends on the pending, abandoned or
            // carried orders to survive the null check below.
            checks = checks.Where(c => c.Id != _previewTabId)
                .ToList();
        }

        var pendingOrder = PendingOrder;
        // Only holds whose check is still in the draft are kept, so a hold for a deleted or
        // previewed check is not written back.
        var precheckOrders = _precheckOrders.Values
            .Where(p => checks.Any(c => c.Id == p.CheckId))
            .ToList();

        var draft = new OrderDraft(
            checks,
            _activeTabId,
            _selectedOrderType,
            _selectedTableId,
            _selectedTableName,
            TableNumberText,
            PagerText,
            DateTime.UtcNow,
            pendingOrder?.OrderId,
            pendingOrder?.TabId,
            _profile.OrganizationSlug,
            precheckOrders is { Count: > 0 } ? precheckOrders : null,
            AbandonedForDraft,
            CarriedForDraft,
            CheckGuests,
            _guestsTouched,
            _guestPartyId);

        // An empty cart still produces a draft while a pending, abandoned or carried order
        // remains, so that bookkeeping is not lost.
        return draft.IsEmpty && !draft.HasServerLeftovers ? null : draft;
    }

    /// <summary>
    /// What exit is allowed to keep after saving — the server-side bookkeeping of
    /// this terminal (the pending order, abandoned and carried orders) — or null
    /// when nothing is left worth keeping. Line contents are dropped here on purpose.
    /// </summary>
    private OrderDraft? LeftoversDraft()
    {
        // Read once so that the null test and the two fields below come from the same value.
        var pendingOrder = PendingOrder;
        if (pendingOrder is null && _abandonedOrders.Count == 0 && _carriedLeftovers.Count == 0)
        {
            return null;
        }

        // There are no checks and no table, number or pager, and guests are reset to one untouched
        // party. Only the order ids and the leftover lists survive.
        return new OrderDraft(
            [],
            _activeTabId,
            _selectedOrderType,
            null,
            null,
            null,
            null,
            DateTime.UtcNow,
            pendingOrder?.OrderId,
            pendingOrder?.TabId,
            _profile.OrganizationSlug,
            null,
            AbandonedForDraft,
            CarriedForDraft,
            GuestCount: 1,
            GuestsTouched: false,
            GuestPartyId: null);
    }

    private static OrderDraftLine ToDraftLine(OrderCheckLine l) => new(
        l.LineId,
        l.ItemId,
        l.Name,
        l.BasePrice,
        l.Price,
        l.Quantity,
        l.TaxRate,
        l.TaxId,
        l.VariantId,
        l.VariantName,
        l.IsModifierLine,
        l.IsPercent,
        l.IsDiscountableModifier,
        l.ExcludeFromKitchen,
        l.IsPostponed,
        l.Note,
        l.CategoryName,
        l.CategoryId,
        l.SubcategoryId,
        l.Attributes,
        l.OrderModifiers
            .Select(m => new OrderDraftModifier(
                m.ModifierId,
                m.Name,
                m.PriceAdjustment,
                m.IsPercent,
                m.ExcludeFromKitchen))
            .ToList());

    /// <summary>
    /// Puts a draft back on screen for this terminal. Runs on the UI thread.
    /// </summary>
    private void RestoreDraft(OrderDraft draft)
    {
        // Open line dialogs are settled first so they cannot write into lines that are about to be
        // replaced.
        SettleLineDialogs();

        _precheckOrders.Clear();
        foreach (var draftPrecheck in draft.PrecheckOrders ?? [])
        {
            _precheckOrders[draftPrecheck.CheckId] = draftPrecheck;
        }

        // A draft from an island that allowed a type this one doesn't must not
        // leave an unreachable selection.
        _selectedOrderType = _modules.UsableOrderType(draft.OrderType);
        foreach (var o in OrderTypes)
        {
            o.IsSelected = o.Type == _selectedOrderType;
        }
        NotifyOrderTypeChanged();

        _selectedTableId = draft.TableId;
        _selectedTableName = draft.TableName;
        OnPropertyChanged(nameof(SelectedTableLabel));
        OnPropertyChanged(nameof(HasSelectedTable));
        SyncTableSelection();

        TableNumberText = draft.TableNumberText;
        PagerText = draft.PagerText;

        ShowGuests(draft.GuestCount, draft.GuestsTouched);
        // An older draft without a party id gets a fresh one, so the guest party is never empty.
        _guestPartyId = draft.GuestPartyId ?? Guid.NewGuid();

        // Lines, row orders and tabs are all cleared together, so no check from the previous cart
        // is left mixed into the restored one.
        _tabLines.Clear();
        _tabRowOrders.Clear();
        Tabs.Clear();
        foreach (var check in draft.Checks)
        {
            _tabLines[check.Id] = [.. check.Lines.Select(FromDraftLine)];
            // Row order is restored only when breaks were saved. Otherwise the check keeps the
            // menu's own order.
            if (check.CourseBreaks is { Count: > 0 } breaks)
            {
                RowOrderFor(check.Id).Restore(_tabLines[check.Id].Select(l => l.LineId), breaks);
            }

            // While Multi-Check is off no tabs are built. The lines still go into _tabLines under
            // their check ids.
            if (IsMultiCheckVisible)
            {
                Tabs.Add(new(check.Id, check.Name, this));
            }
        }

        // Falls back to the first check when the saved active id is missing. This assumes the
        // draft holds at least one check, because Checks[0] throws on an empty list.
        var active = draft.Checks.FirstOrDefault(c => c.Id == draft.ActiveCheckId) ?? draft.Checks[0];

        if (IsMultiCheckVisible && Tabs.FirstOrDefault(t => t.Id == active.Id) is { } tab)
        {
            LoadTabInto(tab);
            RefreshTabDeleteFlags();
        }
        else
        {
            // This path puts the lines on screen directly, without LoadTabInto, because there is
            // no tab row to mark active.
            _activeTabId = active.Id;
            Lines.Clear();
            foreach (var l in _tabLines[active.Id])
            {
                Lines.Add(l);
            }
            OnCartChanged();
        }
    }

    /// <summary>
    /// A draft line is re-resolved against the current menu so a later price/name
    /// change or a removal is reflected rather than silently reviving a stale line.
    /// </summary>
    private OrderCheckLine FromDraftLine(OrderDraftLine d)
    {
        // Null when the item is no longer on the menu. The line is still rebuilt from its saved
        // values.
        var catalogItem = FindCatalogItem(d.ItemId);

        return OrderCheckLine.FromValues(
            this,
            d.ItemId,
            d.Name,
            d.BasePrice,
            d.UnitPrice,
            d.Quantity,
            d.TaxRate,
            d.TaxId,
            d.VariantId,
            d.VariantName,
            d.IsModifierLine,
            d.IsPercent,
            d.IsDiscountable,
            d.ExcludeFromKitchen,
            d.IsPostponed,
            note: d.Note,
            categoryName: d.CategoryName,
            categoryId: d.CategoryId,
            subcategoryId: d.SubcategoryId,
            attributes: d.Attributes,
            modifiers: d.Modifiers,
            lineId: d.LineId,
            item: catalogItem);
    }

    /// <summary>
    /// This is a linear search over every item in every category, done once per restored line.
    /// </summary>
    private OfferItemDto? FindCatalogItem(Guid itemId) =>
        _categories.SelectMany(c => c.Items).FirstOrDefault(i => i.Id == itemId);

    private void SaveDraft()
    {
        // Not yet loaded — or already gone: never let a late save resurrect a cart
        // this terminal's owner has sent or explicitly discarded.
        if (!_draftLoaded)
        {
            return;
        }

        // Detached: the owning device is back on its own store.
        if (_detached)
        {
            return;
        }

        // The capture is synchronous so later edits observe a complete bill before
        // the write begins.
        var draft = CaptureDraft();
        // Fire-and-forget. Failures are swallowed in WriteDraftAsync, so the caller never waits on
        // disk.
        _ = WriteDraftAsync(draft);
    }

    /// <summary>
    /// Reads the draft of this screen's owner.
    /// </summary>
    private Task<OrderDraft?> LoadOwnDraftAsync()
    {
        // Without an owner there is nothing to read, and this behaves the same as having no saved
        // draft.
        if (_draftOwner is not { } owner)
        {
            return Task.FromResult<OrderDraft?>(null);
        }
        return _draftStore.LoadAsync(owner);
    }

    private Task SaveOwnDraftAsync(OrderDraft? draft)
    {
        if (_draftOwner is not { } owner)
        {
            return Task.CompletedTask;
        }
        return _draftStore.SaveAsync(owner, draft);
    }

    /// <summary>
    /// Read-modify-write on the owner's draft, done by the store so it does not race
    /// other writes of the same draft.
    /// </summary>
    private Task EditOwnDraftAsync(Func<OrderDraft?, OrderDraft?> edit)
    {
        if (_draftOwner is not { } owner)
        {
            return Task.CompletedTask;
        }
        return _draftStore.UpdateAsync(owner, edit);
    }

    /// <summary>
    /// Any exception is swallowed here because SaveDraft does not await this task.
    /// </summary>
    private async Task WriteDraftAsync(OrderDraft? draft)
    {
        try
        {
            await SaveOwnDraftAsync(draft);
        }
        catch (Exception)
        {
            // Local file write; the cart must never break on this.
        }
    }

    /// <summary>
    /// Persists the current draft after a change made outside this view model.
    /// </summary>
    internal void NotifyDraftChanged()
    {
        SaveDraft();
    }

    /// <summary>
    /// The orders left behind with unfired kitchen items, as the draft stores them; null when
    /// there are none.
    /// </summary>
    private IReadOnlyList<OrderDraftAbandoned>? AbandonedForDraft =>
        _abandonedOrders.Count > 0 ? [.. _abandonedOrders.Values] : null;

    /// <summary>The other organizations' orders this device carries; null when there are none.</summary>
    private IReadOnlyList<OrderDraftForeign>? CarriedForDraft =>
        _carriedLeftovers is { Count: > 0 } carried ? carried : null;

    /// <summary>
    /// Files an order as left behind. An order already filed keeps its first entry.
    /// </summary>
    private void Abandon(Guid orderId, DateTime? sinceUtc, LocallyPrintedDocuments? kitchenPrinted, bool handedOver = false) =>
        _abandonedOrders.TryAdd(orderId, new OrderDraftAbandoned(orderId, sinceUtc ?? DateTime.UtcNow, kitchenPrinted, handedOver));

    /// <summary>
    /// The released order this terminal is waiting on, as OrderId/TabId — the paying
    /// order first.
    /// </summary>
    private (Guid OrderId, Guid TabId)? PendingOrder =>
        _payingOrder is { } payingOrder
            ? (payingOrder.Id, _payingTabId)
            : _unreleased;

    /// <summary>
    /// Drops all precheck holds and replaces the draft with its server-side leftovers.
    /// </summary>
    private Task ClearDraftAsync()
    {
        // Detached (another device holds these tables): the draft stays the owner's.
        if (_detached)
        {
            return Task.CompletedTask;
        }
        // Holds are dropped before the write, so the leftover draft holds no precheck orders.
        DropAllPrecheckHolds();
        return SaveOwnDraftAsync(LeftoversDraft());
    }

    /// <summary>
    /// Removes a sent check from the owner's draft, leaving the other checks in place.
    /// </summary>
    private async Task ForgetSentCheckAsync(Guid tabId)
    {
        try
        {
            var slug = _profile.OrganizationSlug;
            // A missing draft stays missing. The organization slug is passed along with the tab id
            // for the removal.
            await EditOwnDraftAsync(WithoutSentCheck(tabId, slug));
        }
        catch (Exception)
        {
            // Local file write; nothing to surface.
        }
    }

    /// <summary>
    /// False once a check is sent. While previewing, the on-screen lines belong to the sent bill
    /// and are not counted. Other tabs count only when their stored lines are not empty.
    /// </summary>
    public bool HasUnsavedChecks =>
        !_checkSent
            && (!IsPreviewMode && Lines.Count > 0
                || IsMultiCheckVisible
                    && Tabs.Any(t => t.Id != _activeTabId
                        && _tabLines.TryGetValue(t.Id, out var l)
                        && l.Count > 0));

    /// <summary>
    /// Discards the checks this cart holds from the saved draft.
    /// </summary>
    public async Task DiscardChecksAsync()
    {
        // Cleared before the await, so any SaveDraft that runs during or after the clear returns
        // early and cannot write the discarded checks back.
        _draftLoaded = false;
        try
        {
            await ClearDraftAsync();
        }
        catch (Exception)
        {
            // Local file delete; nothing to surface.
        }
    }
}
