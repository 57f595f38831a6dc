using DraneTro.Contracts.OnlineOrdering;

namespace DraneTro.Core.ViewModels.OnlineOrdering;

/// <summary>
/// One day-group for an order history list: a date header over that day's
/// <see cref="OnlineOrderDto"/>s.
/// </summary>
public sealed record OnlineHistoryDay(DateOnly Date, IReadOnlyList<OnlineOrderDto> Orders);
