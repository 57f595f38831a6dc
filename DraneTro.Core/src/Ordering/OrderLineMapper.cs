/*
 * Turns order lines into create-item requests. ToItemRequests notes each line's index in input
 * order, moves modifier lines after all other lines and maps each line through ToItemRequest. The
 * full line collection is passed along so that percent modifier lines can be priced against it.
 * When a course function is supplied, each request also gets that line's course and its original
 * position.
 */
using DraneTro.Contracts.Order;

namespace DraneTro.Core.Ordering;

public static class OrderLineMapper
{
    public static CreateOrderItemRequest ToItemRequest(IOrderLine l,
        IReadOnlyCollection<IReceiptLine> allLines,
        decimal lockedBaseForPercent,
        DateTime? orderReadyBy,
        AlcoholCategoryLookup? alcohol = null)
    {
        // Percent modifier lines get their price from ReceiptCalculator.ModifierLinePrice, using
        // all lines and the locked base. Fixed modifier lines use Price, and ordinary lines use
        // BasePrice.
        decimal unitPrice = l.IsModifierLine && l.IsPercent
            ? ReceiptCalculator.ModifierLinePrice(l, allLines, lockedBaseForPercent)
            : l.IsModifierLine ? l.Price : l.BasePrice;

        // Attached modifiers are copied only for ordinary lines that have at least one. Otherwise
        // the value is null, not an empty list.
        var modifiers = !l.IsModifierLine && l.OrderModifiers.Count > 0
            ? l.OrderModifiers.Select(m => new CreateOrderItemModifierRequest(
                m.ModifierId, m.Name, m.PriceAdjustment, m.IsPercent, m.ExcludeFromKitchen)).ToList()
            : null;
        // Modifier lines drop item-level fields: variant, notes, tax, category, components and
        // ready-by, and Attributes becomes 0. For percent modifier lines, PercentRate carries
        // BasePrice. Status: Postponed wins, kitchen-excluded modifier lines start Completed,
        // other modifier lines start Pending and ordinary lines pass null. Ready-by falls back to
        // the order-level time.
        return new CreateOrderItemRequest(
            l.ItemId,
            l.Name,
            unitPrice,
            l.Quantity,
            Station: null,
            Modifiers: modifiers,
            VariantId: l.IsModifierLine ? null : l.VariantId,
            VariantName: l.IsModifierLine ? null : l.VariantName,
            Notes: l.IsModifierLine ? null : l.Note,
            InitialStatus: l.IsPostponed ? OrderItemStatus.Postponed
                : (l.IsModifierLine && l.ExcludeFromKitchen) ? OrderItemStatus.Completed
                : l.IsModifierLine ? OrderItemStatus.Pending : null,
            TaxId: l.IsModifierLine ? null : l.TaxId,
            ReadyByTime: l.IsModifierLine ? null : (l.ReadyByTime ?? orderReadyBy),
            CategoryName: l.IsModifierLine ? null : l.CategoryName,
            IsModifierLine: l.IsModifierLine,
            CategoryId: l.IsModifierLine ? null : l.CategoryId,
            SubcategoryId: l.IsModifierLine ? null : l.SubcategoryId,
            Attributes: l.IsModifierLine ? 0 : l.Attributes,
            PercentRate: l.IsModifierLine && l.IsPercent ? l.BasePrice : null,
            Components: l.IsModifierLine ? null : l.Components,
            AlcoholCategory: alcohol?.For(l));
    }

    public static List<CreateOrderItemRequest> ToItemRequests(
        IReadOnlyCollection<IOrderLine> lines,
        decimal lockedBaseForPercent,
        DateTime? orderReadyBy,
        AlcoholCategoryLookup? alcohol = null,
        Func<IOrderLine, int?>? courseOf = null)
    {
        // Reference equality gives two value-equal lines separate slots, so each line keeps its
        // own input index.
        var position = new Dictionary<IOrderLine, int>(ReferenceEqualityComparer.Instance);
        foreach (IOrderLine l in lines)
            position[l] = position.Count;

        // OrderBy is stable, so modifier lines keep their relative order after the others. For
        // example, input [M, A, B] yields A (Position 1), B (Position 2), M (Position 0).
        return lines.OrderBy(l => l.IsModifierLine ? 1 : 0).Select(l =>
        {
            CreateOrderItemRequest request = ToItemRequest(l, lines, lockedBaseForPercent, orderReadyBy, alcohol);

            // Without courseOf, Course and Position keep whatever the request already holds.
            return courseOf is null
                ? request
                : request with { Course = courseOf(l), Position = position[l] };
        }).ToList();
    }
}
