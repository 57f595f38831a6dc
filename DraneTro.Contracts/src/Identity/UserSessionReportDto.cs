/*
 * Immutable record for reporting one session: user, name, staff ID, login type, login and logout
 * times, and duration in minutes, where logout time and duration are nullable.
 */
using System;

namespace DraneTro.Contracts.Identity;

public record UserSessionReportDto(
    Guid SessionId,
    Guid UserId,
    string FullName,
    string StaffId,
    string LoginType,
    DateTime LoggedInAt,
    DateTime? LoggedOutAt,
    int? DurationMinutes);
