using DraneTro.Contracts.Common;
using DraneTro.Contracts.Order;

namespace DraneTro.Core.Ordering;

/// <summary>
/// The order a check goes out on, or why there is none. <see cref="Created"/> is set when the order
/// was created for this call; <see cref="AlreadySent"/> when it was sent to the kitchen before.
/// </summary>
public readonly record struct CheckOrderTake(
    Guid? OrderId,
    bool AlreadySent,
    OrderDto? Created,
    CheckOrderProblem Problem,
    ErrorCode? ErrorCode,
    string? ErrorMessage)
{
    public bool IsRefused => Problem != CheckOrderProblem.None;

    public static CheckOrderTake Found(Guid orderId, bool alreadySent, OrderDto? created = null)
        => new(orderId, alreadySent, created, CheckOrderProblem.None, null, null);

    public static CheckOrderTake Refused(CheckOrderProblem problem, ErrorCode? errorCode = null, string? errorMessage = null)
        => new(null, false, null, problem, errorCode, errorMessage);
}
