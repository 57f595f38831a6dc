namespace DraneTro.Core.ViewModels.OnlineOrdering;

using Contracts.OnlineOrdering;

/// <summary>
/// A delivery order on the map + its courier.
/// </summary>
public sealed record CourierPin(OnlineOrderDto Order, int CourierIndex, string CourierName);
