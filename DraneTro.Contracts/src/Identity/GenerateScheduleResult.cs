/*
 * Generation outcome: shifts, constraint warnings, shift and hour totals, and a cancellation flag.
 */
namespace DraneTro.Contracts.Identity;

public record GenerateScheduleResult(
    List<PlannedShiftDto> GeneratedShifts,
    List<PlanningConstraintViolation> Warnings,
    int TotalShiftsCreated,
    double TotalHoursPlanned,
    bool Cancelled = false);
