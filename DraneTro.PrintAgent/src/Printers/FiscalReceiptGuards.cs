using DraneTro.PrintAgent.Models;

namespace DraneTro.PrintAgent.Printers;

/// <summary>
/// Gating checks for a <see cref="FiscalReceiptData"/> frame that the fiscal printer backends run before driving
/// the device. Kept vendor-neutral so the backends stay aligned.
/// </summary>
public static class FiscalReceiptGuards
{
    /// <summary>
    /// Returns a refusal message when the frame carries a discount, else <c>null</c>. A discount is signalled three ways — a
    /// legacy total-discount (<c>Discount != 0</c>), discount lines, or items that don't sum to the total (they already
    /// carry the discount) — any of which means nothing should be sent to the device.
    /// </summary>
    public static string? UnsupportedDiscountReason(FiscalReceiptData receipt, string vendor)
    {
        // Compared exactly against Total, so any rounding difference between the item totals and
        // Total is also treated as a discount.
        var itemsTotal = receipt.Items.Sum(i => i.Total);
        // Any one of the three signals is enough to refuse; a frame with none of them yields null
        // and may be printed.
        var hasDiscount = receipt.DiscountLines is { Count: > 0 } || receipt.Discount != 0m || itemsTotal != receipt.Total;
        return hasDiscount
            ? $"{vendor} printers can't print discounted receipts in DraneTro yet, so nothing was sent to the device " +
              $"(lines {itemsTotal:0.00}, total {receipt.Total:0.00}). Register this sale on the printer by hand."
            : null;
    }
}
