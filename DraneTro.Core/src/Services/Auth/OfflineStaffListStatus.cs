namespace DraneTro.Core.Services.Auth;

/// <summary>
/// The honest description of the staff catalogue on this terminal — why the disclosure is shown,
/// not what its fields are called (POS-2051).
/// </summary>
public sealed record OfflineStaffListStatus(
    DateTime? LastSyncAt,      // null ⇒ never synced
    bool      LastSyncFailed,  // the newest attempt failed and no snapshot was committed
    int       CanSignInNow,    // listed AND holds a live verifier
    DateTime? EarliestExpiry); // null when no held verifier carries an expiry
