namespace DraneTro.Contracts.Order;

/// <summary>
/// Wpis rejestru zwrotów.
/// </summary>
public record ReturnRegisterEntryDto(
    Guid Id,
    Guid OriginalOrderId,
    Guid OriginalOrderItemId,
    int OriginalOrderNumber,
    string OriginalReceiptNumber,
    string DeviceUniqueNumber,
    DateTime SaleDate,
    DateTime ReturnDate,
    string ItemName,
    int Quantity,
    decimal UnitPrice,
    decimal VatRate,
    decimal GrossValue,
    decimal VatValue,
    decimal ReturnValue,
    ReturnKind Kind,
    string? Reason,
    PaymentMethod RefundTender,
    string CashierName,
    bool ProtocolPrinted);
