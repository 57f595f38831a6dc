namespace DraneTro.Contracts.Order;

/// <summary>
/// Whether (and under which number) an order has an issued invoice.
/// </summary>
public record OrderInvoiceStateDto(bool Invoiced, string? Number = null);
