/*
 * Pairs planned shifts with the constraint violations reported as warnings.
 */
namespace DraneTro.Contracts.Identity;

public record PlanningValidationResult(
    List<PlannedShiftDto> Shifts,
    List<PlanningConstraintViolation> Warnings);
