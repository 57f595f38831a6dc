using System;
using System.Collections.Generic;

namespace DraneTro.Contracts.Identity;

/// <summary>The tablet's cached staff for one venue.</summary>
public record OfflineStaffListDto(
    DateTime GeneratedAt,
    IReadOnlyList<OfflineStaffEntryDto> Entries,
    string? VenueKey = null,
    bool OwnEntryOnly = false);

/// <summary>One staff's locally-verifiable PIN verifier and lockout state.</summary>
public record OfflineStaffEntryDto(
    UserDto User,
    string PinHash,
    DateTime ExpiresAt,
    int FailedAttempts = 0);

/// <summary>Failed/successful attempts from offline PIN entry, counted by the tablet.</summary>
public record OfflinePinAttemptReport(
    string StaffId,
    int FailedAttempts,
    bool Succeeded,
    bool LockedOut);

/// <summary>Batch upload of offline PIN attempt reports.</summary>
public record ReportOfflinePinAttemptsRequest(IReadOnlyList<OfflinePinAttemptReport> Reports);
