using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Core.Services.OnlineOrdering;

namespace DraneTro.Core.ViewModels.OnlineOrdering;

/// <summary>
/// ODJAZD 3 — live order status (1)/(2) and the "status na żywo" embed (12).
///
/// No profile below this view model: the customer follows from a link, so the
/// token is the credential. The page polls <c>GET /status?token=</c> to drive
/// the screen-(2) progress line.
/// </summary>
public partial class PublicOnlineOrderStatusViewModel : ObservableObject
{
    /// <summary>Cadence for screen (1) and the embed. A cashier accepts a minute
    /// or two after the customer orders, and nobody stares at a phone for a
    /// refresh — but neither gets to wait half a minute.</summary>
    public static readonly TimeSpan PollEvery = TimeSpan.FromSeconds(10);

    /// <summary>What the page polls at once the API has answered 429 — backing
    /// off until a normal answer puts <see cref="PollEvery"/> back.</summary>
    public static readonly TimeSpan PollAfterTooManyRequests = TimeSpan.FromSeconds(30);

    /// <summary>
    /// The status endpoint is reached with only slug and token, so this service is the page's sole
    /// source of data.
    /// </summary>
    private readonly PublicOnlineOrderService _api;
    /// <summary>
    /// Null on a device without guest storage; CanOrderAgain then stays false and OrderAgainAsync
    /// never touches it.
    /// </summary>
    private readonly GuestStorage? _storage;

    [ObservableProperty] private PublicOnlineOrderStatusDto? _status;
    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty] private string? _error;
    [ObservableProperty] private bool _isRetrying;
    [ObservableProperty] private string? _retryError;
    [ObservableProperty] private TimeSpan _pollInterval = PollEvery;

    public PublicOnlineOrderStatusViewModel(
        PublicOnlineOrderService api,
        GuestStorage? storage = null)
    {
        _api = api;
        _storage = storage;
    }

    /// <summary>
    /// Why <see cref="Error"/> is what it is — the page tells an expired link
    /// (<see cref="ErrorCode.Forbidden"/>) from a dead one
    /// (<see cref="ErrorCode.NotFound"/>), which the message alone cannot carry.
    /// </summary>
    public ErrorCode ErrorCode { get; private set; }

    /// <summary>
    /// The retry's own <see cref="ErrorCode"/>, kept apart from the poll's so the
    /// page can answer a retry failure differently from a failed poll.
    /// </summary>
    public ErrorCode RetryErrorCode { get; private set; }

    /// <summary>
    /// Whether the embed may show at all. A restaurant that names its sites in
    /// <c>allowedEmbedDomains</c> gets a frame that only renders inside one of
    /// them; without a host, a status or a list, the embed shows.
    /// </summary>
    public bool IsEmbedAllowed(string? embeddingHost)
    {
        // Each clause lets the embed show: no host, no status yet, or a status without a domain
        // list. Only a present list can refuse a host.
        return embeddingHost is null
            || Status?.AllowedEmbedDomains is not { } allowed
            || OnlineOrderingRules.IsEmbedHostAllowed(allowed, embeddingHost);
    }

    /// <summary>
    /// Stop polling: the order reached a state no further change will follow.
    /// Accepted/Ready/OnTheWay move on screen (1); Done/Cancelled/Placed/
    /// PaymentDisputed do not.
    /// </summary>
    public bool IsFinal
    {
        get
        {
            var state = Status?.State;
            // NotCollected counts as final here, so a guest page polling a NotCollected order stops and offers
            // reorder.
            return state is OnlineOrderState.NotCollected
                or OnlineOrderState.Completed
                or OnlineOrderState.Expired
                or OnlineOrderState.Rejected;
        }
    }

    /// <summary>
    /// The order ended without being served. Screen (1) headlines this as
    /// <c>ORDER_DID_NOT_GO_AHEAD</c>, not as a step being skipped.
    /// </summary>
    public bool DidNotGoAhead
    {
        get
        {
            var state = Status?.State;
            return state is OnlineOrderState.Expired or OnlineOrderState.Rejected;
        }
    }

    /// <summary>
    /// Whether this device has a basket it can refill from the status — it has
    /// guest storage and every line of the order still names what was being sold.
    ///
    /// Only when the order is final: putting the basket back before then would
    /// let the menu go on adding to an order the kitchen is being shown.
    /// </summary>
    public bool CanOrderAgain
    {
        // One line with a real OfferItemId is enough; lines with Guid.Empty travel into the basket
        // along with the rest.
        get =>
            _storage is not null
            && IsFinal
            && (Status?.Lines.Any(l => l.OfferItemId != Guid.Empty) ?? false);
    }

    /// <summary>
    /// Refill the basket from the order and let the menu continue it.
    ///
    /// Nothing is submitted, no token and no order id comes along, so a second
    /// order can only ever be a second order. Whether everything is still on the
    /// menu is the menu's business, once there.
    /// </summary>
    public async Task<bool> OrderAgainAsync(string slug)
    {
        // The null check repeats what CanOrderAgain already implies, but lets Status be used below
        // without a warning.
        if (!CanOrderAgain || Status is null) return false;

        // The clock is read twice, so the basket's stamp and the save stamp can differ by a tick.
        await _storage!.SaveBasketAsync(slug, GuestPage.OrderAgain,
            StoredBasket.FromOrder(Status.Lines, DateTime.UtcNow).Lines, DateTime.UtcNow);
        return true;
    }

    public async Task LoadAsync(string slug, string token)
    {
        // The interval is set before the result is inspected, so a 429 slows polling even when an
        // earlier status is still on screen.
        var result = await _api.GetStatusAsync(slug, token);

        // One knob for both readers: 429 asks the page to back off, and a normal
        // answer puts the ordinary cadence back.
        PollInterval = result.ErrorCode == ErrorCode.TooManyRequests
            ? PollAfterTooManyRequests
            : PollEvery;

        // A failed poll after a success leaves Status and Error untouched; only a page that never
        // loaded shows the error.
        if (result.IsSuccess && result.Data is not null)
        {
            Status = result.Data;
            // Stale data is better than a scary "server error" flip-flop on a shop tablet
            Error = null;
        }
        else if (Status is null)
        {
            ErrorCode = result.ErrorCode;
            // An empty message still makes Error non-null, which is what tells the page the load
            // failed.
            Error = result.ErrorMessage ?? string.Empty;
        }

        IsLoading = false;
        // These are computed from Status, so the toolkit raises nothing for them on its own; any
        // new derived property needs the same call here.
        OnPropertyChanged(nameof(IsFinal));
        OnPropertyChanged(nameof(DidNotGoAhead));
        OnPropertyChanged(nameof(CanOrderAgain));
        OnPropertyChanged(nameof(Steps));
    }

    public async Task<string?> RetryPaymentAsync(string slug, string token)
    {
        // RetryErrorCode is not cleared here, only RetryError; read the code only while RetryError
        // is non-null.
        IsRetrying = true;
        RetryError = null;

        var result = await _api.RetryPaymentAsync(slug, token);
        IsRetrying = false;

        if (!result.IsSuccess)
        {
            // Failures must be communicated to the shopper.
            RetryErrorCode = result.ErrorCode;
            RetryError = result.ErrorMessage ?? string.Empty;
            return null;
        }
        // Success without data yields null, the same as a failure; RetryError tells the two apart.
        return result.Data?.PaymentUrl;
    }

    /// <summary>
    /// The timeline for the order's payment mode, each step flagged done or not
    /// (⑫-b). Driven by the same screen-(2) table as the headline.
    ///
    /// Empty while there is no status yet; a cancelled order keeps its steps,
    /// none of them done, and the headline carries it.
    /// </summary>
    public IReadOnlyList<(StatusStep Step, bool Done)> Steps
    {
        get
        {
            var status = Status;
            if (status is null) return Array.Empty<(StatusStep, bool)>();

            var steps = new List<StatusStep>();
            if (status.Payment == OnlinePaymentChoice.Online) steps.Add(StatusStep.Paid);
            // Received is always present, so PaymentReceived always finds its index; for a PayNow
            // order it also marks Paid done.
            steps.AddRange([StatusStep.Received, StatusStep.Accepted, StatusStep.Ready]);
            if (status.Fulfillment == OnlineFulfillment.Delivery) steps.Add(StatusStep.OnTheWay);
            steps.Add(StatusStep.Done);

            // Progression rather than equality: every step up to the one reached
            // counts as done.
            int reached = status.State switch
            {
                OnlineOrderState.AwaitingPayment => -1,
                OnlineOrderState.AwaitingAcceptance => steps.IndexOf(StatusStep.Received),
                OnlineOrderState.Accepted => steps.IndexOf(StatusStep.Accepted),
                OnlineOrderState.Ready => steps.IndexOf(StatusStep.Ready),
                OnlineOrderState.OutForDelivery => steps.IndexOf(StatusStep.OnTheWay),
                OnlineOrderState.Completed => steps.Count - 1,
                _ => -1
            };
            // IndexOf returns -1 when OnTheWay is absent, e.g. a pickup order, which leaves every
            // step undone.
            return steps.Select((step, i) => (step, Done: i <= reached)).ToList();
        }
    }
}
