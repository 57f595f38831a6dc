/*
 * Records describe a cook's work session.
 */
namespace DraneTro.Contracts.KDS;

public record CookSessionDto(
    Guid SessionId,
    Guid UserId,
    string FullName,
    string? StaffId,
    DateTime LoggedInAt);

/// <summary>
/// Adds a nullable logout time and a duration in whole minutes to the session fields.
/// </summary>
public record CookWorkSessionReportDto(
    Guid SessionId,
    Guid UserId,
    string FullName,
    string? StaffId,
    DateTime LoggedInAt,
    DateTime? LoggedOutAt,
    int? DurationMinutes);
