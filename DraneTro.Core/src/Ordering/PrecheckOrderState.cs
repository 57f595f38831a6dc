using DraneTro.Contracts.Order;

namespace DraneTro.Core.Ordering;

/// <summary>
/// What a <see cref="PrecheckOrderBook"/> holds for one check, so it can be kept and restored.
/// </summary>
public sealed record PrecheckOrderState(
    Guid? DraftOrderId,
    string? DraftFingerprint,
    OrderType? DraftOrderType,
    Guid? SentOrderId,
    string? SentFingerprint,
    Guid? SplitOrderId,
    string? SplitFingerprint,
    OrderType? SplitOrderType);
