/*
 * Holds past online orders fetched for a local date range and narrows them on the client by
 * fulfillment, outcome, payment and a free-text search, then pages the result and groups each page
 * by local day. LoadAsync and RefreshAsync both first move the range end to today if it is
 * following today, turn the local calendar range into UTC bounds and replace Orders. Replacing
 * Orders or changing a filter drops the cached filtered list and raises a change notification for
 * every property, and filter changes also return to page 1. Editing the range only resets the
 * page, so orders for a new range appear after the next load.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Lib;

namespace DraneTro.Core.ViewModels.OnlineOrdering;

/// <summary>Past online orders over a date range with client-side filters.</summary>
public partial class OnlineOrderHistoryViewModel : ObservableObject
{
    private readonly OnlineOrderService _api;

    public const int PageSize = 10;

    [ObservableProperty] private System.DateOnly _from;
    [ObservableProperty] private System.DateOnly _to;
    [ObservableProperty] private string _search = string.Empty;
    [ObservableProperty] private OnlineFulfillment? _fulfillment;
    [ObservableProperty] private OnlineOrderState? _outcome;
    [ObservableProperty] private OnlinePaymentChoice? _payment;

    /// <summary>Order outcomes offered in the filter.</summary>
    public static readonly IReadOnlyList<OnlineOrderState> Outcomes =
    [
        OnlineOrderState.Completed,
        OnlineOrderState.Expired,
        OnlineOrderState.Rejected
    ];

    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty] private string? _error;
    [ObservableProperty] private List<OnlineOrderDto> _orders = [];
    [ObservableProperty] private int _page = 1;

    private List<OnlineOrderDto>? _filtered;
    /// <summary>
    /// True while the range end should track the current day. It starts true because the
    /// constructor sets To to today, and SetTo recomputes it on every call.
    /// </summary>
    private bool _toFollowsToday = true;

    public OnlineOrderHistoryViewModel(OnlineOrderService api)
    {
        _api = api;
        // The default range runs from the first day of the current month through today.
        _from = new System.DateOnly(System.DateTime.Today.Year, System.DateTime.Today.Month, 1);
        _to = System.DateOnly.FromDateTime(System.DateTime.Today);
    }

    /// <summary>Classified failure of the last failed load.</summary>
    public ErrorCode ErrorCode { get; private set; }

    /// <summary>Loads the current range (UTC bounds for the API).</summary>
    public async Task LoadAsync()
    {
        IsLoading = true;
        Error = null;
        FollowToday();

        var (from, to) = RangeUtc();
        ApiResult<List<OnlineOrderDto>> result = await _api.GetHistoryAsync(from, to);
        if (result.IsSuccess)
        {
            // A null payload on success becomes an empty list, so Filtered never enumerates null.
            Orders = result.Data ?? [];
        }
        else
        {
            // On failure Orders keeps its previous content. ErrorCode is assigned before Error, so
            // a handler reacting to the Error change already sees the new code.
            ErrorCode = result.ErrorCode;
            Error = result.ErrorMessage ?? string.Empty;
        }

        IsLoading = false;
    }

    /// <summary>In-place refresh of the range (event-driven, no spinner).</summary>
    public async Task RefreshAsync()
    {
        // Returns early while a load is running, so a refresh never overlaps a load.
        if (IsLoading)
        {
            return;
        }

        FollowToday();
        var (from, to) = RangeUtc();
        ApiResult<List<OnlineOrderDto>> result = await _api.GetHistoryAsync(from, to);
        // On failure a refresh leaves Orders and Error as they were.
        if (result.IsSuccess)
        {
            Orders = result.Data ?? [];
            Error = null;
        }
    }

    /// <summary>While the range ends today, it rolls over when midnight passes.</summary>
    private void FollowToday()
    {
        var today = System.DateOnly.FromDateTime(System.DateTime.Today);
        if (_toFollowsToday && To != today)
        {
            To = today;
        }
    }

    private (System.DateTime From, System.DateTime To) RangeUtc()
    {
        // Takes local midnight at the start of From and converts it to UTC.
        var fromUtc = System.DateTime.SpecifyKind(From.ToDateTime(System.TimeOnly.MinValue), System.DateTimeKind.Local).ToUniversalTime();
        // This is an exclusive end at local midnight after To, so the whole of To is included. For
        // example, From = To = March 5 gives the local span from March 5 00:00 to March 6 00:00,
        // with each end shifted to UTC by the local offset.
        var toUtc = System.DateTime.SpecifyKind(To.AddDays(1).ToDateTime(System.TimeOnly.MinValue), System.DateTimeKind.Local).ToUniversalTime();
        return (fromUtc, toUtc);
    }

    /// <summary>Sets the range start (the caller supplies local calendar days).</summary>
    public void SetFrom(System.DateOnly date)
    {
        From = date;
        // Keeps From no later than To by moving To along with it.
        if (To < date)
        {
            To = date;
        }
    }

    /// <summary>Sets the range end; an end on today stays glued to today.</summary>
    public void SetTo(System.DateOnly date)
    {
        // Choosing today turns following on, and any other day pins the end in place.
        _toFollowsToday = date == System.DateOnly.FromDateTime(System.DateTime.Today);
        To = date;
        if (From > date)
        {
            From = date;
        }
    }

    /// <summary>Orders matching the client-side filters.</summary>
    public IReadOnlyList<OnlineOrderDto> Filtered => _filtered ??= [.. Orders.Where(Matches)];

    /// <summary>Filtered orders.</summary>
    public int TotalCount => Filtered.Count;

    /// <summary>Total pages of the filtered orders.</summary>
    public int TotalPages => ListView.TotalPages(TotalCount);

    /// <summary>The current page, clamped.</summary>
    public int SafePage => ListView.SafePage(Page, TotalCount);

    /// <summary>The current page's orders, grouped by local day in first-seen order.</summary>
    public IReadOnlyList<OnlineHistoryDay> PagedDays =>
        [.. ListView.Page(Filtered, SafePage)
            .GroupBy(o => System.DateOnly.FromDateTime(System.DateTime.SpecifyKind(o.CreatedAt, System.DateTimeKind.Utc).ToLocalTime()))
            .Select(g => new OnlineHistoryDay(g.Key, [.. g]))];

    /// <summary>Resets the client-side filters.</summary>
    public void ClearFilters()
    {
        Search = string.Empty;
        Fulfillment = null;
        Outcome = null;
        Payment = null;
    }

    private bool Matches(OnlineOrderDto o)
    {
        // A filter that is set must match exactly, and a null filter accepts every order.
        if (Fulfillment is { } f && o.Fulfillment != f)
        {
            return false;
        }

        if (Outcome is { } x && o.State != x)
        {
            return false;
        }

        if (Payment is { } p && o.Payment != p)
        {
            return false;
        }

        var term = Search.Trim();
        if (term.Length == 0)
        {
            return true;
        }

        // Both "#42" and "42" match order number 42 exactly.
        if (o.OrderNumber.ToString() == term.TrimStart('#'))
        {
            return true;
        }

        if (o.CustomerName.Contains(term, System.StringComparison.CurrentCultureIgnoreCase))
        {
            return true;
        }

        // A phone match is tried only when the term normalizes to at least three characters. It
        // then checks whether the customer's normalized phone contains them.
        var digits = PhoneNormalizer.Normalize(term);
        if (digits is { Length: >= 3 })
        {
            var customer = PhoneNormalizer.Normalize(o.CustomerPhone);
            if (customer is not null && customer.Contains(digits))
            {
                return true;
            }
        }

        var a = o.Address;
        // The address fields are joined with spaces, so a term such as "Main 12" can match across
        // the street and the house number.
        return a is not null && $"{a.Street} {a.HouseNumber} {a.PostalCode} {a.City}".Contains(term, System.StringComparison.CurrentCultureIgnoreCase);
    }

    private void Invalidate(bool rewind)
    {
        // Clearing the cache makes Filtered rebuild from Orders on its next read.
        _filtered = null;
        if (rewind)
        {
            Page = 1;
        }

        // An empty property name tells bindings that every property changed. That covers the
        // derived Filtered, TotalCount, TotalPages, SafePage and PagedDays.
        OnPropertyChanged(string.Empty);
    }

    /// <summary>
    /// A range change only rewinds the page, and the new range is fetched on the next load.
    /// </summary>
    partial void OnFromChanged(System.DateOnly value) => Page = 1;
    partial void OnToChanged(System.DateOnly value) => Page = 1;
    partial void OnSearchChanged(string value) => Invalidate(rewind: true);
    partial void OnFulfillmentChanged(OnlineFulfillment? value) => Invalidate(rewind: true);
    partial void OnOutcomeChanged(OnlineOrderState? value) => Invalidate(rewind: true);
    partial void OnPaymentChanged(OnlinePaymentChoice? value) => Invalidate(rewind: true);
    /// <summary>
    /// New data keeps the current page, and SafePage clamps it if the filtered list got shorter.
    /// </summary>
    partial void OnOrdersChanged(List<OnlineOrderDto> value) => Invalidate(rewind: false);
    /// <summary>
    /// The page only decides which slice is shown, so PagedDays is the only property announced
    /// again.
    /// </summary>
    partial void OnPageChanged(int value) => OnPropertyChanged(nameof(PagedDays));
}
