namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>Staff edit of an online order: quantity changes of its lines and lines added to it.</summary>
public record EditOnlineOrderRequest(
    IReadOnlyList<OnlineLineQuantityChange> Changes,
    IReadOnlyList<OnlineOrderLineRequest> Additions);
