using DraneTro.Contracts.Order;

namespace DraneTro.Core.Ordering;

/// <summary>
/// The paid receipts of an order, read from the server; empty unless <see cref="Read"/> is
/// <see cref="OrderRead.Read"/>.
/// </summary>
public sealed record PaidShares(OrderRead Read, IReadOnlyList<(Guid Id, decimal Total, PaymentMethod Method)> Shares);
