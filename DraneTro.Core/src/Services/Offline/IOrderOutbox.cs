using DraneTro.Contracts.Order;
using DraneTro.Contracts.Printer;

namespace DraneTro.Core.Services.Offline;

/// <summary>Where a queued order stands. Stored as its number.</summary>
public enum OutboxOrderState
{
    Pending,
    Synced,
    Rejected,
}

/// <summary>
/// Orders taken while the server could not be reached, kept on the device until they are sent.
/// </summary>
public interface IOrderOutbox
{
    bool IsEnabled { get; }
    /// <summary>Fires when an order is queued, sent, rejected or discarded.</summary>
    event Action? Changed;
    Task<int> PendingCountAsync();
    Task<IReadOnlyList<OutboxOrder>> GetAllAsync();
    Task<OutboxEnqueueResult> EnqueueAsync(
        CreateOrderRequest request,
        string localNumber,
        LocallyPrintedDocuments locallyPrinted);
    Task DrainAsync(bool includeOthers = false, CancellationToken ct = default);
    Task DiscardAsync(Guid clientRequestId);
}

/// <summary>Numbers for orders taken offline, unique to this device.</summary>
public interface ILocalOrderNumbers
{
    string DevicePrefix { get; }
    string Next();
}

/// <summary>How long a cashier's request may wait on the server before the order goes offline.</summary>
public interface IServerWaitBudget
{
    /// <summary>Null when no limit is known.</summary>
    TimeSpan? ForCashierRequest();
}

/// <summary>
/// One order waiting to be sent, exactly as the cashier saw it.
/// </summary>
public sealed record OutboxOrder(
    Guid ClientRequestId,
    string LocalNumber,
    CreateOrderRequest Request,
    LocallyPrintedDocuments LocallyPrinted,
    DateTime CreatedAtUtc,
    OutboxOrderState State,
    int AttemptCount,
    string? LastError = null,
    int? ServerOrderNumber = null,
    string? TakenByStaffId = null,
    string? OrganizationSlug = null);

/// <summary>Whether queueing an order worked, and its local number.</summary>
public sealed record OutboxEnqueueResult(bool Queued, string LocalNumber, string? Error = null);

/// <summary>
/// Restaurant ids, compared case and space insensitively. They are one restaurant
/// whatever the casing, so an exact string comparison would split them.
/// </summary>
public static class OrganizationSlugs
{
    /// <summary>
    /// Two blank ids are not the same restaurant: a missing id never matches anything here, and
    /// IsUnknown handles that case apart.
    /// </summary>
    public static bool Same(string? a, string? b)
        => !string.IsNullOrWhiteSpace(a)
            && !string.IsNullOrWhiteSpace(b)
            && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// An order always carries a restaurant id, so an empty one can only be
    /// a record written before that field existed. Those are legacy orders, and
    /// they must go out as before, not be held back as another restaurant.
    /// </summary>
    public static bool IsUnknown(string? slug) => string.IsNullOrWhiteSpace(slug);
}

/// <summary>
/// Who may send what, kept apart from Drain so the rule has no state in it.
///
/// Orders of another restaurant are never sent. Orders taken by someone else
/// are sent only when others are included; unmarked orders and the current
/// staff member's own always are.
/// </summary>
public static class OutboxDrainRule
{
    /// <summary>
    /// How long an order may sit before someone is reminded of it. Not how
    /// long it keeps, and not a send deadline: when a till gives up is the
    /// server budget's business. This is only the border between "sent a moment
    /// ago" and "waiting".
    /// </summary>
    public static readonly TimeSpan RemindAfter = TimeSpan.FromMinutes(30);

    /// <summary>Whether this pass should send this order.</summary>
    public static bool Sends(
        OutboxOrder order,
        string currentStaffId,
        string currentOrganization,
        bool includeOthers)
        => order.State == OutboxOrderState.Pending
            && SameOrganization(order, currentOrganization)
            && (includeOthers || order.TakenByStaffId == null || order.TakenByStaffId == currentStaffId);

    /// <summary>
    /// A legacy order without an id counts as this restaurant's, so it is still sent and can still
    /// be reported stranded.
    /// </summary>
    private static bool SameOrganization(OutboxOrder order, string currentOrganization)
        => OrganizationSlugs.IsUnknown(order.OrganizationSlug)
            || OrganizationSlugs.Same(order.OrganizationSlug, currentOrganization);

    /// <summary>
    /// True when this till holds a pending order of this restaurant that was
    /// taken by someone else and has waited longer than RemindAfter.
    /// </summary>
    public static bool IsStranded(
        OutboxOrder order,
        string currentStaffId,
        string currentOrganization,
        DateTime nowUtc)
        => order.State == OutboxOrderState.Pending
            && SameOrganization(order, currentOrganization)
            && order.TakenByStaffId is { } takenBy && takenBy != currentStaffId
            && nowUtc - order.CreatedAtUtc > RemindAfter;
}

/// <summary>
/// No offline queue on this host. Enqueue says so rather than claiming to work.
/// </summary>
public sealed class NoOrderOutbox : IOrderOutbox
{
    public bool IsEnabled => false;
    /// <summary>
    /// Subscribing is accepted and ignored; the event never fires, as the queue never changes.
    /// </summary>
    public event Action? Changed { add { } remove { } }
    /// <summary>
    /// Always zero, since nothing can be queued on this host.
    /// </summary>
    public Task<int> PendingCountAsync() => Task.FromResult(0);
    public Task<IReadOnlyList<OutboxOrder>> GetAllAsync()
        => Task.FromResult<IReadOnlyList<OutboxOrder>>(Array.Empty<OutboxOrder>());
    public Task<OutboxEnqueueResult> EnqueueAsync(
        CreateOrderRequest request,
        string localNumber,
        LocallyPrintedDocuments locallyPrinted)
        => Task.FromResult(new OutboxEnqueueResult(false, localNumber, "Offline orders are not supported on this device."));
    /// <summary>
    /// Sends nothing and never throws, which is consistent since Enqueue never queues.
    /// </summary>
    public Task DrainAsync(bool includeOthers = false, CancellationToken ct = default) => Task.CompletedTask;
    public Task DiscardAsync(Guid clientRequestId) => Task.CompletedTask;
}

/// <summary>
/// No numbering on this host. It takes no orders offline.
/// </summary>
public sealed class NoLocalOrderNumbers : ILocalOrderNumbers
{
    /// <summary>
    /// Empty because no local numbers are ever produced here; Next throws rather than handing out a
    /// number.
    /// </summary>
    public string DevicePrefix => string.Empty;
    public string Next() => throw new NotSupportedException("This host does not take orders offline, so it has no local numbering.");
}

/// <summary>
/// The wait settings on a host with no settings service: no known limit, so an
/// unknown restaurant waits on the server rather than on an invented number.
/// Such a host also holds no orders (see NoOrderOutbox), so its budget is never
/// actually asked.
/// </summary>
public sealed class NoServerWaitBudget : IServerWaitBudget
{
    /// <summary>
    /// Null means no limit is known, not zero; a zero would mean waiting no time at all.
    /// </summary>
    public TimeSpan? ForCashierRequest() => null;
}
