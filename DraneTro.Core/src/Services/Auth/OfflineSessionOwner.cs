namespace DraneTro.Core.Services.Auth;

/// <summary>
/// Decides whether the cached session still belongs to the user about to sign in — the anti-impersonation
/// gate of the additive offline re-auth path (see <see cref="DraneTro.Core.Services.Sync.OnlineSessionGuard"/>).
/// <para>
/// The key is the <b>selected StaffId</b> (the <c>usu_id</c> from the catalog), not the raw typed code.
/// <c>UserCode</c> is mutable — a terminal can be claimed offline with <c>StaffId = "staff_demo"</c> while
/// <c>UserCode</c> is still the fixed <c>"admin"</c> placeholder — so keying on it would let an offline
/// cache claim be mistaken for the admin's and bypass the guard. <c>StaffId</c> identifies the picked
/// account; comparing it case-sensitively (ordinal, after trimming) keeps "admin" and "Admin" distinct,
/// matching the server's own StaffId resolution. The PIN is still verified server-side; this only decides
/// <i>which cache entry</i> to check it against.
/// </para>
/// <para>Pure + static so the comparison rule is unit-tested (<c>OfflineReauthTests</c>) and a future
/// change can't silently loosen it — it is the difference between "staff re-auth" and "anyone, as anyone".</para>
/// </summary>
public static class OfflineSessionOwner
{
    /// <summary>
    /// Both sides are trimmed, and null equals null, so a session with no StaffId matches a null
    /// staffId. Ordinal comparison keeps case differences distinct.
    /// </summary>
    public static bool Matches(StoredSession session, string staffId)
        => string.Equals(session.User.StaffId?.Trim(), staffId?.Trim(), StringComparison.Ordinal);
}
