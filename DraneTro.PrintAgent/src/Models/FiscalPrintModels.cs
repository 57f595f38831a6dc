namespace DraneTro.PrintAgent.Models;

// ─── Fiscal receipt ──────────────────────────────────────────────────────────
public class FiscalReceiptData
{
    public int OrderNumber { get; set; }
    public DateTime PaidAt { get; set; }
    public decimal SubTotal { get; set; }
    public decimal Total { get; set; }
    /// <summary>
    /// A non-zero Discount or DiscountLines can lead to the Elzab driver refusing the receipt.
    /// </summary>
    public decimal Discount { get; set; }
    /// <summary>Promotion / coupon / loyalty breakdown rows (non-zero amounts only).
    /// Null when not supplied.</summary>
    public List<FiscalDiscountLine>? DiscountLines { get; set; }
    /// <summary>Operator / till user the sale is attributed to; null when unknown.</summary>
    public string? CashierName { get; set; }
    /// <summary>Purchaserʼs NIP entered at checkout. Null = no buyer; Elzab sends the "N"
    /// sub-command before the payment/close command only when non-empty.</summary>
    public string? CustomerNip { get; set; }
    /// <summary>
    /// An empty Items list still opens and closes a receipt with no lines.
    /// </summary>
    public List<FiscalItem> Items { get; set; } = [];
    public List<FiscalPayment> Payments { get; set; } = [];
}

public class FiscalDiscountLine
{
    public string Label { get; set; } = string.Empty;
    public decimal Amount { get; set; }
}

public class FiscalPayment
{
    public string Method { get; set; } = string.Empty;
    public decimal Amount { get; set; }
}

public class FiscalItem
{
    public string Name { get; set; } = string.Empty;
    /// <summary>
    /// Zero-based index into the A–G letters; the Elzab driver clamps values outside 0–6.
    /// </summary>
    public int VatCategory { get; set; }
    public decimal UnitPrice { get; set; }
    public decimal Quantity { get; set; }
    /// <summary>
    /// Total is sent as given and is not checked against UnitPrice × Quantity.
    /// </summary>
    public decimal Total { get; set; }
    /// <summary>Nominal discounts on this line; the Posnet driver sends each as a "fundpln"
    /// field of the line. Null when none.</summary>
    public List<FiscalDiscountLine>? LineDiscounts { get; set; }
}

// ─── Fiscal daily report ──────────────────────────────────────────────────────
// No business data — the printer driver sends the protocol command.
public class FiscalDailyReportData
{
    public DateTime RequestedAtLocal { get; set; }
    /// <summary>Till user behind the manual reading; null when unknown.</summary>
    public string? CashierName { get; set; }
}
