using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

// Reassignment: change the assigned user, optionally a new date,
// and optionally swap with another shift.
public record ReassignPlannedShiftRequest(
    [Required] Guid TargetUserId,
    Guid? SwapWithShiftId,
    DateOnly? NewDate = null);

// Batch contract: many shifts submitted together in a single request.
public record BatchCreatePlannedShiftsRequest(
    [Required] List<CreatePlannedShiftRequest> Shifts);

// Time-off contracts. Employee self-request has no user-identifying
// input. Manager-initiated time off keeps its UserId since a manager
// recording it for someone else is a different case.
public record TimeOffRequestDto(
    Guid Id, Guid UserId, string UserName,
    DateOnly DateFrom, DateOnly DateTo, string? Reason,
    TimeOffStatus Status, Guid? ReviewedByUserId, DateTime? ReviewedAt, DateTime CreatedAt);

/// <summary>
/// DateOnly is a non-nullable struct, so [Required] never fails on these fields; an omitted date
/// binds as default(DateOnly) and passes validation. No check that DateFrom is not after DateTo is
/// made here.
/// </summary>
public record CreateTimeOffRequestDto(
    [Required] DateOnly DateFrom, [Required] DateOnly DateTo, string? Reason = null);

/// <summary>
/// [Required] only rejects null, so on these value-type fields Guid.Empty and default dates still
/// pass validation.
/// </summary>
public record ManagerCreateTimeOffRequest(
    [Required] Guid UserId, [Required] DateOnly DateFrom,
    [Required] DateOnly DateTo, string? Reason = null);

// Structured details of a planning constraint that a decision violates.
public record PlanningConstraintViolation(
    string RuleKey, string UserName, string[] Params);
