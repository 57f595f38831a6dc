namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Response of <c>GET /api/tills/{tillId}/online-orders/counts</c> (TDD §15):
/// the online-orders tile's badge counters — awaiting acceptance plus in
/// progress and ready, each the §5 window count — and the §15 overdue-amber
/// latest customer arrival among the awaiting/in-progress orders (omitted when
/// none is pending).
/// </summary>
/// <param name="AwaitingAcceptance">Orders awaiting acceptance (notification §11 case 1).</param>
/// <param name="InProgress">Accepted orders still being prepared (statuses 2–3 of §2.3).</param>
/// <param name="Ready">Orders ready, awaiting their customer (status 4 of §2.3).</param>
/// <param name="Problems">
/// Kitchen rejections + not-collected orders awaiting a close (statuses 9 + 7 of
/// §2.3) — the needs-follow-up counter the Done window reads from the close
/// handshake on; §15 E/F keep the orders out of active counts until then.
/// </param>
/// <param name="LatestArrival">Most recent customer arrival time (UTC), overdue-amber when late; omitted when nothing is pending.</param>
/// <param name="InDelivery">Outbound orders out for delivery per the §19 rule — the phone until iPad dispatch lands.</param>
/// <param name="KitchenRejected">Kitchen rejections awaiting the close modal — counted in <see cref="Problems"/>.</param>
public record OnlineOrderCountsDto(
    int AwaitingAcceptance,
    int InProgress,
    int Ready,
    int Problems,
    DateTime? LatestArrival = null,
    int InDelivery = 0,
    int KitchenRejected = 0);
