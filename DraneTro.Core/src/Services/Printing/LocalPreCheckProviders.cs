namespace DraneTro.Core.Services.Printing;

/// <summary>
/// One line of a bill pre-check as the offline path knows it: an ordered item priced
/// exactly as it will be rung/charged (including its own modifier uplifts), optionally
/// carrying the item's modifier breakdown.
/// </summary>
/// <param name="Name">The menu item's name.</param>
/// <param name="Quantity">Units ordered; positive.</param>
/// <param name="UnitPrice">Unit price after modifier uplifts, unit rounding already applied.</param>
/// <param name="Total">Line total (<c>UnitPrice × Quantity</c>, rounding applied).</param>
/// <param name="Modifiers">The item's modifier breakdown; empty when it has none.</param>
public sealed record LocalPreCheckItem(
    string Name,
    int Quantity,
    decimal UnitPrice,
    decimal Total,
    IReadOnlyList<LocalPreCheckModifier> Modifiers);

/// <summary>A modifier line under its item; <paramref name="Price"/> is the uplift, not the modifier's total.</summary>
public sealed record LocalPreCheckModifier(string Name, decimal Price = 0m);

/// <summary>A tax line (e.g. VAT 23%) and its amount for the pre-check.</summary>
public sealed record LocalPreCheckTaxLine(string Label, decimal Amount);

/// <summary>
/// The structural outcome of trying to drive the fiscal device. Printed with a
/// fiscal number means the tax office recorded the sale. Uncertain means the
/// driver may have printed even though confirmation failed, so the caller must
/// not retry automatically.
/// </summary>
public sealed record LocalFiscalOutcome(
    bool Printed,
    string? FiscalNumber,
    string? Error,
    bool Uncertain = false)
{
    /// <summary>
    /// Shared outcome for when no print was attempted or it plainly did not happen: Printed is
    /// false and there is no fiscal number, no error text, and Uncertain is false, so it never
    /// triggers the no-automatic-retry rule. Sharing one instance is possible because the record's
    /// positional properties are init-only; a caller that needs an error message builds a new
    /// outcome, for example with a with-expression.
    /// </summary>
    public static readonly LocalFiscalOutcome NotPrinted = new(false, null, null);
}

/// <summary>
/// One fiscal-receipt line, carrying its own VAT category — items in a DraneTro
/// sale can have different rates.
/// </summary>
/// <param name="Name">The menu item's (or "Discount") name on the fiscal receipt.</param>
/// <param name="VatCategory">The printer's VAT-group index (0–5) — the caller's configured
/// default unless the item declares its own rate.</param>
/// <param name="UnitPrice">Unit price after modifier uplifts, unit rounding already applied.</param>
/// <param name="Quantity">Units ordered; positive.</param>
/// <param name="Total">Line total (<c>UnitPrice × Quantity</c>, rounding applied).</param>
public sealed record LocalFiscalLine(
    string Name,
    int VatCategory,
    decimal UnitPrice,
    decimal Quantity,
    decimal Total);

/// <summary>
/// A whole-order fiscal receipt, captured at payment confirmation and stored on
/// the offline queue entry. One fiscal receipt covers the whole order even when the
/// customer pays in several instalments.
/// </summary>
/// <param name="OrderNumber">The business's daily order number shown to the crew and the customer.</param>
/// <param name="PaidAt">When payment was confirmed — the fiscal receipt's timestamp.</param>
/// <param name="Items">The order's lines, each at its own VAT category.</param>
/// <param name="SubTotal">Sum of line totals before the order discount.</param>
/// <param name="Discount">The order discount; zero when there is none.</param>
/// <param name="Total">What the customer pays after the discount.</param>
/// <param name="Payments">The instalments that completed the order.</param>
/// <param name="CashierName">The acting employee, when one is signed in.</param>
/// <param name="CustomerNip">The buyer's NIP for an invoice sale; null for a plain sale.</param>
public sealed record LocalFiscalReceipt(
    int OrderNumber,
    DateTime PaidAt,
    IReadOnlyList<LocalFiscalLine> Items,
    decimal SubTotal,
    decimal Discount,
    decimal Total,
    IReadOnlyList<LocalFiscalPayment> Payments,
    string? CashierName,
    string? CustomerNip);
