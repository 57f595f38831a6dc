using DraneTro.Contracts.Catalog;
using DraneTro.Core.Ordering;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class OrderEntryViewModel
{
    // ── Basket ─────────────────────────────────────────────────────────

    /// <summary>
    /// Adds or merges a plain item (no variant/modifiers). Preview mode is
    /// browsing only.
    /// </summary>
    public void AddItem(OfferItemDto item)
    {
        // Preview mode and a submission in progress both ignore picks, so the basket cannot change
        // under a submit.
        if (IsPreviewMode || IsSubmitting) return;
        AddLine(item, null, null);
    }

    public void AddModifierLine(ModifierDto modifier)
        => AddOrMerge(OrderCheckLine.ForModifier(this, modifier));

    /// <summary>
    /// A food line merges into an existing line with the same merge key when
    /// the courses allow it; otherwise it is inserted. Modifier lines never
    /// merge and are appended.
    /// </summary>
    private void AddOrMerge(OrderCheckLine candidate)
    {
        // Any reorder in progress is ended before the line list is changed.
        RowOrder.EndReorder();
        if (!candidate.IsModifierLine)
        {
            // Only the first matching food line is merged into; a match the courses forbid leaves
            // a new line to be inserted.
            var mergeTarget = Lines.FirstOrDefault(l =>
                !l.IsModifierLine && l.MergeKey == candidate.MergeKey &&
                CanMergeIntoForCourses(l));

            if (mergeTarget is not null)
            {
                mergeTarget.Quantity++;
                OnCartChanged();
                return;
            }

            // Insert after the last food line: the basket reads naturally ---
            // a food line followed by ITS modifiers --- instead of grouping
            // every modifier together at the end.
            int insertAt = Lines.ToList().FindLastIndex(l => !l.IsModifierLine) + 1;
            Lines.Insert(insertAt, candidate);
        }
        else
            Lines.Add(candidate);

        OnCartChanged();
    }

    /// <summary>
    /// Adds a line from flat values (barcode scan / quick add), same arrival
    /// rules as a menu pick. Percent modifiers scale the base price; the unit
    /// price never drops below zero.
    /// </summary>
    public void AddOrMergeFlat(
        Guid itemId, Guid? variantId, string? variantName, string name, decimal basePrice,
        decimal? taxRate, Guid? taxId, IReadOnlyList<IOrderLineModifier> modifiers,
        string? categoryName, Guid? categoryId, Guid? subcategoryId,
        long attributes, IReadOnlyList<Contracts.Order.OrderItemComponentSnapshot>? components)
    {
        // Percent modifiers use the base price, not the running total: base 10.00 with +20% and
        // -1.00 gives 10 + 2 - 1 = 11.00. The floor stops a large discount giving a negative
        // price.
        decimal unitPrice = Math.Max(0m, basePrice + modifiers.Sum(m =>
            m.IsPercent ? basePrice * (m.PriceAdjustment / 100m) : m.PriceAdjustment));

        AddOrMerge(OrderCheckLine.FromValues(
            this, itemId, name, basePrice, unitPrice, 1,
            taxRate, taxId, variantId, variantName,
            false, false, false, false, false,
            null, null,
            categoryName, categoryId, subcategoryId, attributes,
            modifiers, components, null, null));
    }

    // Id-keyed mutations for external callers: a strip's binding proxies are
    // reconstructed per-evaluation, so reference equality can never find the
    // original line (only the VM itself can).

    public void ChangeQtyByLineId(Guid lineId, int delta)
    {
        var line = Lines.FirstOrDefault(l => l.LineId == lineId);
        if (line is null) return;

        // A delta that reaches zero or below removes the line rather than keeping a zero or
        // negative quantity.
        int newQty = line.Quantity + delta;

        if (newQty <= 0)
        {
            Lines.Remove(line);
            // Called after removal so a removed fee line is recorded as waived for the rest of the
            // visit.
            WaiveIfDeliveryFee(line);
        }
        else
            line.Quantity = newQty;

        OnCartChanged();
    }

    public void RemoveByLineId(Guid lineId)
    {
        var line = Lines.FirstOrDefault(l => l.LineId == lineId);
        if (line is null) return;
        Lines.Remove(line);
        WaiveIfDeliveryFee(line);
        OnCartChanged();
    }

    // ── Delivery fee ──────────────────────────────────────────────────
    // A delivery order owes its fee as a modifier line. Removing that line
    // waives the fee for the rest of the visit.

    private bool _hostDeliveryFeeSet;
    /// <summary>
    /// The flag tells "host set no fee" (null) apart from "host never set one", which falls back to
    /// the client's fee.
    /// </summary>
    private TillDeliveryFee? _hostDeliveryFee;

    public void SetHostDeliveryFee(TillDeliveryFee? fee)
    {
        _hostDeliveryFeeSet = true;
        _hostDeliveryFee    = fee;
    }

    /// <summary>
    /// The fee the selection charges: the host-provided fee when one was
    /// set, else the selected client's on a delivery order — unless it was
    /// waived this visit.
    /// </summary>
    private TillDeliveryFee? ActiveDeliveryFee
    {
        get
        {
            var fee = _hostDeliveryFeeSet
                ? _hostDeliveryFee
                : IsDeliveryOrder ? SelectedClient?.Fee : null;
            // A waived fee yields null, so SyncDeliveryFee removes its line instead of re-adding
            // it.
            return fee is null || _waivedDeliveryFees.Contains(fee) ? null : fee;
        }
    }

    private void WaiveIfDeliveryFee(OrderCheckLine removed)
    {
        // Only lines tracked as fee lines waive a fee; other removals return here.
        if (!_deliveryFeeLineIds.Remove(removed.LineId)) return;
        // Unlike ActiveDeliveryFee, the client fee here is not limited to delivery orders.
        var fee = _hostDeliveryFeeSet ? _hostDeliveryFee : SelectedClient?.Fee;
        if (fee is not null) _waivedDeliveryFees.Add(fee);
    }

    /// <summary>
    /// Brings the fee line in line with the current till/client selection.
    /// Idempotent, and cheap enough for every cart notification.
    /// </summary>
    /// <returns>Whether the cart changed. Callers re-render when it does.</returns>
    private bool SyncDeliveryFee()
    {
        // The guard stops re-entry, since the line changes below can raise cart notifications that
        // call back in.
        if (_syncingDeliveryFee || IsPreviewMode) return false;

        var fee   = ActiveDeliveryFee;
        var owned = Lines.FirstOrDefault(l => l.IsModifierLine && _deliveryFeeLineIds.Contains(l.LineId));
        if (fee is null && owned is null) return false;

        _syncingDeliveryFee = true;
        try
        {
            // Adopt a fee line already in the basket (e.g. from a held
            // order) instead of stacking a second one on top.
            if (owned is null && fee is not null)
            {
                var adopted = Lines.FirstOrDefault(
                    l => l.IsModifierLine && l.ItemId == fee.ModifierId);
                if (adopted is not null)
                {
                    owned = adopted;
                    _deliveryFeeLineIds.Add(adopted.LineId);
                }
            }

            decimal goods = Lines.Where(l => !l.IsModifierLine).Sum(l => l.LineTotal);
            // The fee is worked out from the food lines only, so other modifier lines and the fee
            // itself are excluded.
            decimal ramni = fee?.AmountFor(goods) ?? 0;

            // A zero or negative amount removes the fee line instead of showing a zero charge.
            if (ramni <= 0)
            {
                if (owned is null) return false;
                Lines.Remove(owned);
                _deliveryFeeLineIds.Remove(owned.LineId);
                return true;
            }

            // Returning false when nothing changed keeps the sync idempotent and avoids a
            // re-render loop.
            if (owned is not null && owned.UnitPrice == ramni
             && owned.Quantity == 1 && owned.Name == fee!.Name)
                return false;

            var lineId = owned?.LineId ?? Guid.NewGuid();
            // A replaced fee line keeps its position and LineId; a new one goes at the end.
            int at     = owned is null ? Lines.Count : Lines.IndexOf(owned);
            if (owned is not null) Lines.Remove(owned);

            Lines.Insert(at, OrderCheckLine.FromValues(
                this, fee!.ModifierId, fee.Name, ramni, ramni, 1,
                null, null, null, null,
                true, false, fee.IsDiscountable, fee.ExcludeFromKitchen, false,
                null, null,
                null, null, null, 0L,
                null, null, lineId, null));
            _deliveryFeeLineIds.Add(lineId);
            return true;
        }
        finally
        {
            _syncingDeliveryFee = false;
        }
    }

    public void LoadLines(IEnumerable<OrderCheckLine> lines)
    {
        // Open line dialogs are settled first, since the lines they refer to are about to be
        // cleared.
        SettleLineDialogs();
        Lines.Clear();
        foreach (var line in lines) Lines.Add(line);
        OnCartChanged();
    }

    // Inline-editing mutations, id-keyed for the same reason as
    // ChangeQtyByLineId. They are plain data changes and raise no
    // cart notification.

    /// <summary>
    /// Replaces the named line's kitchen note with the given value.
    /// </summary>
    public void SetNoteByLineId(Guid lineId, string? note)
    {
        var line = Lines.FirstOrDefault(l => l.LineId == lineId);
        if (line != null) line.Note = note;
    }

    /// <summary>
    /// Sets the named line's hold marker. No-op for unknown lines.
    /// </summary>
    public void SetPostponedByLineId(Guid lineId, bool postponed)
    {
        var line = Lines.FirstOrDefault(l => l.LineId == lineId);
        if (line != null) line.IsPostponed = postponed;
    }

    /// <summary>
    /// Replaces the named line with a freshly built flat-arrival line,
    /// keeping its LineId, quantity, note, hold marker and item.
    /// </summary>
    public void ReplaceLineFlat(
        Guid lineId, string name, decimal basePrice, decimal unitPrice,
        decimal? taxRate, Guid? taxId, Guid? variantId, string? variantName,
        string? categoryName, Guid? categoryId, Guid? subcategoryId,
        long attributes, IReadOnlyList<IOrderLineModifier>? modifiers,
        IReadOnlyList<Contracts.Order.OrderItemComponentSnapshot>? components)
    {
        // Only the first line with this id is replaced; an unknown id does nothing.
        int idx = Lines.ToList().FindIndex(l => l.LineId == lineId);
        if (idx < 0) return;

        var prev = Lines[idx];
        // Note + the hold marker are per-line data, not item data:
        // carried over.
        var rebuilt = OrderCheckLine.FromValues(
            this, prev.ItemId, name, basePrice, unitPrice, prev.Quantity,
            taxRate, taxId, variantId, variantName,
            false, false, false, false, prev.IsPostponed,
            null, prev.Note,
            categoryName, categoryId, subcategoryId, attributes,
            modifiers, components, lineId, prev.Item);
        Lines[idx] = rebuilt;
        OnCartChanged();
    }
}
