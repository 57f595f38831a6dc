/*
 * Positional records for reservation report rows: outcome counts per period, peak day-and-hour
 * counts, per-table bookings, and cancellation rates.
 */
namespace DraneTro.Contracts.Reports;

public record ReservationPeriodDto(
    DateTime Period,
    int Completed,
    int NoShow,
    int Cancelled,
    int Total
);

/// <summary>
/// DayOfWeek and Hour are plain integers, with DayName as a separate string.
/// </summary>
public record PeakHourDto(
    int    DayOfWeek,
    string DayName,
    int    Hour,
    int    ReservationCount
);

public record TableUtilizationDto(
    Guid   TableId,
    string TableName,
    string? FloorPlanName,
    int    BookingCount,
    double UtilizationPercent
);

public record CancellationRateDto(
    DateTime  Period,
    int       Total,
    int       Served,
    int       NoShow,
    int       Cancelled,
    double    CancellationRate
);
