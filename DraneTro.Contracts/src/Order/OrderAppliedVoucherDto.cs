namespace DraneTro.Contracts.Order;

/// <summary>A voucher the server has applied to an order, with the discount it gave.</summary>
public record OrderAppliedVoucherDto(string VoucherCode, decimal DiscountAmount);
