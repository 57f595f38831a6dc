namespace DraneTro.Core.ViewModels.OnlineOrdering;

using Contracts.OnlineOrdering;
using Core.Ordering;

/// <summary>
/// One planned stop joined back to its order, with a directions link.
/// </summary>
public sealed record RouteStopRow(
    OnlineOrderDto Order,
    PlannedStop Plan,
    string DirectionsLink);
