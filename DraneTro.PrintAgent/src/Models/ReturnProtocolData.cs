/*
 * Describes a return against an earlier sale: references to the original order, receipt and
 * device, the sale and return dates, the kind and reason, the returned lines and total, and the
 * cashier.
 */
namespace DraneTro.PrintAgent.Models;

public class ReturnProtocolData
{
    public int OriginalOrderNumber { get; set; }
    public string? OriginalReceiptNumber { get; set; }
    public string? DeviceUniqueNumber { get; set; }

    public DateTime SaleDate { get; set; }
    public DateTime ReturnDate { get; set; }

    public ReturnProtocolKind Kind { get; set; }

    public string Reason { get; set; } = string.Empty;
    public List<ReturnProtocolItem> Lines { get; set; } = new();

    /// <summary>
    /// Not derived from Lines here.
    /// </summary>
    public decimal TotalReturnValue { get; set; }

    public string? CashierName { get; set; }
}

public class ReturnProtocolItem
{
    public string Name { get; set; } = string.Empty;
    public int Quantity { get; set; }
    public decimal ReturnValue { get; set; }
}
