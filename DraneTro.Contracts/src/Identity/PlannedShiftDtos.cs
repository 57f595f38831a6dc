/*
 * Record shapes for planned shifts: one read view plus requests to create, update and move a
 * shift.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

/// <summary>
/// The read view pairs UserId with a UserName, and CreatedByUserId may be null.
/// </summary>
public record PlannedShiftDto(
    Guid               Id,
    Guid               UserId,
    string             UserName,
    DateOnly           Date,
    TimeOnly           StartTime,
    TimeOnly           EndTime,
    string?            Note,
    PlannedShiftStatus Status,
    Guid?              CreatedByUserId,
    DateTime           CreatedAt);

public record CreatePlannedShiftRequest(
    [Required] Guid      UserId,
    [Required] DateOnly  Date,
    [Required] TimeOnly  StartTime,
    [Required] TimeOnly  EndTime,
    string?              Note);

/// <summary>
/// An update carries only the times and the note, with no user or date.
/// </summary>
public record UpdatePlannedShiftRequest(
    [Required] TimeOnly  StartTime,
    [Required] TimeOnly  EndTime,
    string?              Note);

/// <summary>
/// A move supplies a new date and both times, but no note.
/// </summary>
public record MovePlannedShiftRequest(
    [Required] DateOnly  Date,
    [Required] TimeOnly  StartTime,
    [Required] TimeOnly  EndTime);
