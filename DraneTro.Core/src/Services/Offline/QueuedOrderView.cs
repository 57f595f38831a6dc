using DraneTro.Contracts.Order;

namespace DraneTro.Core.Services.Offline;

/// <summary>
/// Pure projection from a retained queue entry to what the app shows while the
/// order is still queued. No HTTP, no storage, so the contract is pinned without
/// a fake handler.
/// </summary>
public static class QueuedOrderView
{
    /// <summary>
    /// The still-unsynced orders of one organization, in queue order (FIFO).
    ///
    /// Only <see cref="OutboxOrderState.Pending"/> entries are shown.
    ///
    /// <paramref name="organization"/> is the active one — an order queued under another
    /// org doesn't appear under this org. Unknown-org entries show under whichever org
    /// is active.
    /// </summary>
    public static IEnumerable<OutboxOrder> Showable(IEnumerable<OutboxOrder> queue, string organization) =>
        queue.Where(o => o.State == OutboxOrderState.Pending
            && (OrganizationSlugs.IsUnknown(o.OrganizationSlug) || OrganizationSlugs.Same(o.OrganizationSlug, organization)));

    /// <summary>
    /// The queued request dressed up as an <see cref="OrderDto"/> so every view that
    /// renders orders renders this one too. What only the server knows (the number,
    /// the tax) is left at zero.
    ///
    /// <b><c>ClientRequestId</c></b> is the queued order's identity (the outbox id),
    /// distinct per queued order.
    ///
    /// <b>Line Ids are derived deterministically</b> from the offer item and the line's
    /// position, so they stay the same after a restart.
    ///
    /// <b>The displayed total is item totals only.</b>
    /// </summary>
    public static OrderDto ToOrderDto(OutboxOrder queued, Guid cashierId)
    {
        var request = queued.Request;
        var items = request.Items.Select(ToItem).ToList();
        // Sum of rounded line totals; server-side discounts and vouchers are not applied here.
        var total = items.Sum(i => i.TotalPrice);
        return new OrderDto(
            queued.ClientRequestId, 0, request.TableId, request.TableName, request.PagerNumber, request.CustomerId,
            cashierId, OrderStatus.Created, request.Type, request.CheckName, request.SpecialInstructions,
            total, 0, 0, total, PaymentStatus.Pending, null, null, null, queued.CreatedAtUtc, null,
            items, Array.Empty<ReceiptDto>(),
            ReadyByTime: request.ReadyByTime,
            DiscountCardId: request.DiscountCardId,
            PendingVoucherCodes: request.VoucherCodes,
            CustomerNip: request.CustomerNip,
            IsTaxInclusive: request.IsTaxInclusive,
            DeliveryAddressId: request.DeliveryAddressId,
            DeliveryAddress: request.DeliveryAddress,
            GuestCount: request.GuestCount, GuestPartyId: request.GuestPartyId);
    }

    private static OrderItemDto ToItem(CreateOrderItemRequest line, int index)
    {
        // A line with no modifiers is treated as an empty list, so unit equals UnitPrice.
        var modifiers = line.Modifiers ?? [];
        // Percent modifiers are taken of the base unit price and rounded per modifier, e.g. 10% of
        // 12.35 is 1.235, rounded to 1.24 (or 1.23 under banker's rounding, which Math.Round uses
        // by default).
        var unit = line.UnitPrice + modifiers.Sum(m => m.IsPercent
            ? Math.Round(line.UnitPrice * m.PriceAdjustment / 100m, 2) : m.PriceAdjustment);
        // Modifier ids use index*100+i+1, e.g. line 2 modifier 0 gives 201, kept apart from line
        // ordinals as long as a line has under 100 modifiers and there are fewer than 100 lines.
        var id = LineId(line, index);
        return new OrderItemDto(
            id, line.OfferItemId, line.Name, line.UnitPrice, line.TaxId, line.Quantity,
            Math.Round(unit * line.Quantity, 2), line.Station, line.Notes,
            line.InitialStatus ?? OrderItemStatus.Pending,
            [.. modifiers.Select((m, i) => new OrderItemModifierDto(
                LineId(line, index * 100 + i + 1), m.ModifierId, m.Name, m.PriceAdjustment, m.IsPercent, m.ExcludeFromKitchen))],
            line.VariantId, line.VariantName, null,
            ReadyByTime: line.ReadyByTime, IsModifierLine: line.IsModifierLine,
            CategoryId: line.CategoryId, SubcategoryId: line.SubcategoryId,
            PercentRate: line.PercentRate, Components: line.Components,
            AlcoholCategory: line.AlcoholCategory);
    }

    // The offer item id with the 1-based position XOR-ed into its last bytes.
    private static Guid LineId(CreateOrderItemRequest line, int index)
    {
        // Guid byte layout is fixed by TryWriteBytes and the Guid(ReadOnlySpan<byte>) constructor,
        // so the same offer item and position always yield the same id across restarts.
        Span<byte> bytes = stackalloc byte[16];
        line.OfferItemId.TryWriteBytes(bytes);
        // Four bytes in machine byte order XOR-ed into bytes 12..15; position 0 flips the low byte
        // by 1, position 2 by 3. Two lines of the same offer item differ because their positions
        // differ.
        var ordinal = BitConverter.GetBytes(index + 1);
        for (var i = 0; i < ordinal.Length; i++) bytes[12 + i] ^= ordinal[i];
        return new Guid(bytes);
    }
}
