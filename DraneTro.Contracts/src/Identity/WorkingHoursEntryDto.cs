namespace DraneTro.Contracts.Identity;

/// <summary>
/// Working hours entry for organization creation result.
/// </summary>
public record WorkingHoursEntryDto(
    DayOfWeek Day,
    bool IsOpen,
    TimeOnly? OpenTime,
    TimeOnly? CloseTime
);
