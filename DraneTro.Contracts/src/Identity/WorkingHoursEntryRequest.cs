namespace DraneTro.Contracts.Identity;

/// <summary>
/// Working hours entry in organization creation request.
/// </summary>
public record WorkingHoursEntryRequest(
    DayOfWeek Day,
    bool IsOpen,
    TimeOnly? OpenTime,
    TimeOnly? CloseTime
);
