namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// When the side may be ordered from, spelled out for a person. This is ONE answer every page
/// shows, so not one page can say "closed" while another says "open".
/// Before <see cref="OpensAt"/> the side is preparing (the timetable already opens it);
/// <see cref="CanOrder"/> is true then as well as while open.
/// </summary>
public sealed record OnlineOrderWindow(
    OnlineOrderWindowState State,
    OnlineClosedReason? Reason,
    DateOnly VenueDay,
    DateTime? OpensAt,
    DateTime? OrdersFrom,
    DateTime? LastOrderAt,
    DateTime? NextOpening)
{
    /// <summary>Ordering is possible now — including preparing ahead of an opening.</summary>
    public bool CanOrder => State is OnlineOrderWindowState.Open or OnlineOrderWindowState.BeforeOpening;

    /// <summary>The moment the storefront's clock runs toward: the scheduled opening while the side
    /// is still preparing, and now in every other case.</summary>
    public DateTime BaseTime(DateTime utcNow) =>
        State == OnlineOrderWindowState.BeforeOpening && OpensAt is { } opens && opens > utcNow ? opens : utcNow;
}
