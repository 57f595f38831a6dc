/*
 * Turns an order into a local fiscal receipt. Each item is projected into fiscal positions, every
 * position's tax rate must map to a VAT category, and one payment covers the order total.
 */
using System.Linq;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Printer;

namespace DraneTro.Core.Services.Printing;

public static class LocalFiscalReceiptBuilder
{
    public static LocalFiscalReceipt? From(OrderDto order, bool isTaxInclusive, string paymentMethod, string cashierName, string? customerNip)
    {
        var positions = order.Items
            .SelectMany(i => FiscalProjection.Project(ToSourceLine(i), isTaxInclusive))
            .ToList();

        // A single unmapped rate makes the method return null, so no receipt is printed with only
        // some of its lines.
        if (FiscalVatCategoryMapper.UnmappedRates(positions.Select(p => p.TaxRate)).Count > 0) return null;

        var lines = positions.Select(p => new LocalFiscalLine(
            p.Name,
            (int)FiscalVatCategoryMapper.FromTaxRate(p.TaxRate) - 1,
            p.UnitPrice,
            p.Quantity,
            p.Total)).ToList();

        // The chosen payment method is charged the full order total.
        var payments = new[] { new LocalFiscalPayment(paymentMethod, order.Total) };
        return new LocalFiscalReceipt(order.OrderNumber, System.DateTime.Now, lines,
            order.SubTotal, order.Discount, order.Total, payments, cashierName, customerNip);
    }

    private static FiscalSourceLine ToSourceLine(OrderItemDto item)
    {
        var modifiers = new List<string>();
        modifiers.AddRange(item.Modifiers.Select(m => m.Name));

        return new FiscalSourceLine(item.Name, item.Quantity, item.UnitPrice, item.TotalPrice, item.TaxRate, modifiers, item.Station, item.Components);
    }
}
