/*
 * Request to generate schedules over a date range for listed users, with data-annotation
 * validation.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

public record GenerateScheduleRequest(
    [Required] DateOnly DateFrom,
    [Required] DateOnly DateTo,
    [Required] List<Guid> UserIds,
    [Required] GenerateMode Mode,
    Guid JobId = default);
