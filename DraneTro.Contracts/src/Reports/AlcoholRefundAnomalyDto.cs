/*
 * Immutable record flagging one order's refund anomaly by kind and value; CompletedAt may be null.
 */
namespace DraneTro.Contracts.Reports;

public record AlcoholRefundAnomalyDto(Guid OrderId, int OrderNumber, DateTime? CompletedAt, AlcoholRefundAnomalyKind Kind, decimal Value);
