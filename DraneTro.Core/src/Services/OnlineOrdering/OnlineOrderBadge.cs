using DraneTro.Contracts.OnlineOrdering;

namespace DraneTro.Core.Services.OnlineOrdering;

/**<summary>
The online-order counts kept in one place so every reader shows the same numbers. Set from
whichever caller fetched last.

<c>Arrived</c> fires only when a newer arrival is seen, separately from <c>Changed</c>, so a chime
can follow it rather than every repaint.
</summary>*/
public sealed class OnlineOrderBadge {
    public int Waiting { get; private set; }
    public int Problems { get; private set; }
    public DateTime? LatestArrival { get; private set; }

    /**<summary>
    Orders accepted and still in progress, ready or out for delivery. Kept apart from
    <c>Waiting</c>; a change here raises <c>Changed</c> but never <c>Arrived</c>.
    </summary>*/
    public int InHand { get; private set; }

    /// <summary>
    /// InHand is left out of Count; only orders needing attention are totalled.
    /// </summary>
    public int Count => Waiting + Problems + KitchenRejected;
    public bool HasWaiting => Waiting > 0;

    public event Action? Changed;

    #region kitchen rejections
    /**<summary>Orders the kitchen sent back, as counted by the server.</summary>*/
    public int KitchenRejected { get; private set; }

    /**<summary>Whether any order is currently kitchen-rejected.</summary>*/
    public bool HasKitchenRejection => KitchenRejected > 0;
    #endregion

    public void BeginSession(Guid userId, Guid organizationId) {
        if (_session == (userId, organizationId)) return;
        _session = (userId, organizationId);
        Clear();
    }

    public void Clear() {
        _hasBaseline = false;
        // Changed fires only if some count was non-zero, so clearing an already empty badge stays
        // silent.
        bool changed = Waiting != 0 || Problems != 0 || InHand != 0 || KitchenRejected != 0;
        Waiting = 0;
        Problems = 0;
        LatestArrival = null;
        InHand = 0;
        KitchenRejected = 0;
        if (changed) Changed?.Invoke();
    }

    /**<summary>
    Clamps negative counts client-side. Raises <c>Changed</c> when a count moves and <c>Arrived</c>
    when a newer arrival is seen after the first reading.
    </summary>*/
    public void Set(int waiting, int problems, DateTime? latestArrival) {
        waiting = Math.Max(0, waiting);
        problems = Math.Max(0, problems);

        // Arrivals move in one direction: a later reading never moves LatestArrival backwards.
        bool arrived = _hasBaseline && latestArrival is { } latest && (LatestArrival is not { } previous || latest > previous);
        // Keeps the later of the known and incoming times; a null incoming keeps the known value.
        DateTime? merged = LatestArrival is { } known && latestArrival is { } incoming
            ? (known > incoming ? known : incoming)
            : LatestArrival ?? latestArrival;

        bool countChanged = waiting != Waiting || problems != Problems;
        _hasBaseline = true;
        (Waiting, Problems, LatestArrival) = (waiting, problems, merged);
        if (countChanged) Changed?.Invoke();
        if (arrived) Arrived?.Invoke();
    }

    /**<summary>
    Applies the full set of counts from the server, including the orders in hand and the kitchen
    rejections.
    </summary>*/
    public void Set(OnlineOrderCountsDto counts) {
        int inHand = counts.InProgress + counts.Ready + counts.InDelivery;
        int kitchenRejected = Math.Max(0, counts.KitchenRejected);
        // Only a rise against an existing baseline fires the rejection event, so the first load
        // after Clear stays silent.
        bool rejectionRaised = _hasBaseline && kitchenRejected > KitchenRejected;

        // Changed fires once: from the inner Set when the waiting counts move, otherwise here.
        bool changed = inHand != InHand || kitchenRejected != KitchenRejected;
        (int was, int wasProblems) = (Waiting, Problems);
        InHand = inHand;
        KitchenRejected = kitchenRejected;
        Set(counts.AwaitingAcceptance, counts.Problems, counts.LatestArrival);
        // Raises Changed only when the inner Set did not, so each update notifies once.
        if (changed && (Waiting, Problems) == (was, wasProblems)) Changed?.Invoke();
        if (rejectionRaised) KitchenRejectionRaised?.Invoke();
    }

    /// <summary>Fires when the kitchen-rejected count rises, not on the number being what it already was.</summary>
    public event Action? KitchenRejectionRaised;

    /**<summary>Counts a list of orders locally and applies the result.</summary>*/
    public void SetFrom(IEnumerable<OnlineOrderDto> orders, bool courierOnly = false) =>
            Set(OnlineOrderingRules.Count(orders as IReadOnlyCollection<OnlineOrderDto> ?? orders.ToList(), courierOnly));

    #region latest arrival
    /**<summary>
    Fires when a newer arrival is seen rather than merely when the counts repaint. The first reading
    after a <c>Clear</c> only sets the baseline.
    </summary>*/
    public event Action? Arrived;
    private (Guid User, Guid Organization)? _session;
    private bool _hasBaseline;
    #endregion
}

/// <summary>Fetches the server's online-order counts into the badge.</summary>
public sealed class OnlineOrderCounter(DraneTro.Api.Services.OnlineOrderService api,
        OnlineOrderBadge badge, OnlineOrderingAccess access, DraneTro.Core.Services.Profile.IProfileService profile) {
    public static readonly TimeSpan SoonDelay = TimeSpan.FromSeconds(3);
    public static readonly TimeSpan UrgentDelay = TimeSpan.FromMilliseconds(750);
    private int _soonPending;
    private int _urgentPending;

    /**<summary>
    Reads the authoritative counts after a short delay. Repeated calls within the delay collapse
    into the latest one.
    </summary>*/
    public async Task<bool> RefreshSoonAsync(Func<bool>? stillWanted = null, bool urgent = false) {
        TimeSpan delay = urgent ? UrgentDelay : SoonDelay;
        // Each call takes a generation number; only the call still holding the latest one after
        // the delay does the fetch, so three calls within 3 seconds produce one fetch.
        int generation = urgent ? Interlocked.Increment(ref _urgentPending) : Interlocked.Increment(ref _soonPending);
        try {
            await Task.Delay(delay);
            if (generation != (urgent ? Volatile.Read(ref _urgentPending) : Volatile.Read(ref _soonPending))) return false;
            if (stillWanted is not null) {
                bool wanted;
                try {
                    // A throwing predicate counts as not wanted rather than failing the refresh.
                    wanted = stillWanted();
                } catch (Exception) {
                    return false;
                }
                if (!wanted) return false;
            }
            if (access.ReadsBadge) await RefreshAsync(); else badge.Clear();
            return true;
        } finally {
            // Resets the counter only if no newer call has bumped it meanwhile.
            if (urgent) Interlocked.CompareExchange(ref _urgentPending, 0, generation);
            else Interlocked.CompareExchange(ref _soonPending, 0, generation);
        }
    }

    public async Task RefreshAsync() {
        DraneTro.Contracts.Identity.UserDto? user = profile.CurrentUser;
        // The session is captured before the await so a user or organization switch during the
        // call can be detected.
        var session = user is null ? default((Guid, Guid)?) : (user.Id, user.OrganizationId);
        // A new user or organization clears the badge so counts from the previous session never
        // show.
        if (session is { } scoped) badge.BeginSession(scoped.Item1, scoped.Item2);
        if (!access.ReadsBadge) {
            badge.Clear();
            return;
        }
        try {
            Api.Core.ApiResult<OnlineOrderCountsDto?> counts = await api.GetCountsAsync();
            (Guid, Guid)? current = profile.CurrentUser is { } refreshed ? (refreshed.Id, refreshed.OrganizationId) : null;
            if (current != session) return; // Counts for a session that has since changed are dropped.
            if (counts is { IsSuccess: true, Data: not null }) badge.Set(counts.Data);
        } catch (Exception) {
            // A failed badge must never take the chip down. Leave whatever we had.
        }
    }
}
