namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>One bookable start time with its availability at read time.</summary>
/// <param name="StartUtc">The slot's start, in UTC.</param>
/// <param name="Available">Whether the slot can still be booked.</param>
public record PublicSlotDto(DateTime StartUtc, bool Available);
