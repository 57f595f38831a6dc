namespace DraneTro.Core.ViewModels.Reports;


using CommunityToolkit.Mvvm.ComponentModel;

using DraneTro.Api.Services;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Contracts.Reports;
using DraneTro.Core.Services.Modules;

/// <summary>
/// "Online orders report". It makes one call to the server per query. The client only
/// renders what the server computed: the totals, the heat-map grid (hour × day of week)
/// and the rest. The conversion and on-time ratios are the only arithmetic done here, and
/// each is a single division.
/// </summary>
public partial class OnlineOrdersReportViewModel : ObservableObject
{
    private readonly ReportService               _reports;
    private readonly ModuleService               _modules;
    private int                                  _loadVersion;

    public OnlineOrdersReportViewModel(ReportService reports, ModuleService modules)
    {
        _reports = reports;
        _modules = modules;
    }

    /// <summary>False when the online ordering module is off; then no query is made.</summary>
    public bool IsAvailable => _modules.IsOnlineOrderingEnabled;

    /// <summary>The optional slice filters; null means all.</summary>
    [ObservableProperty]
    private OnlineFulfillment? _fulfillment;

    [ObservableProperty]
    private OnlineOrderOrigin? _origin;
    public static IReadOnlyList<OnlineFulfillment>  Fulfillments { get; } = OnlineReportCatalog.Fulfillments;
    public static IReadOnlyList<OnlineOrderOrigin>  Origins      { get; } = OnlineReportCatalog.Origins;

    /// <summary>The days of the week in the order the grid draws its rows in.</summary>
    public static IReadOnlyList<DayOfWeek>          Week { get; } = OnlineReportCatalog.Week;

    /// <summary>The last query's answer; null before the first and after a query fails.</summary>
    [NotifyPropertyChangedFor(nameof(ConversionPercent), nameof(OnTimePercent),
        nameof(Lost), nameof(HeatHours), nameof(HeatMax), nameof(IsEmpty))]
    [ObservableProperty]
    private OnlineOrdersReportDto?                  _report;

    /// <summary>True while a query is in flight.</summary>
    [ObservableProperty] private bool     _isLoading;

    /// <summary>Set when a query fails — the page shows it instead of stale numbers.</summary>
    [ObservableProperty] private string?  _error;

    /// <summary>
    /// True when the report counted no placed orders; false while there is no report.
    /// </summary>
    public bool IsEmpty => Report?.Totals?.Placed is 0;

    /// <summary>The conversion number: paid payments out of started ones.</summary>
    public double? ConversionPercent =>
        Percent(Report?.Totals?.PaymentsPaid, Report?.Totals?.PaymentsStarted);

    /// <summary>Of the orders whose timing was measured, the share that were on time.</summary>
    public double? OnTimePercent =>
        Percent(Report?.Totals?.OnTime, Report?.Totals?.OnTimeMeasured);

    /// <summary>Every "the customer never got their order" outcome summed — the KPI card's one number.</summary>
    public int Lost
    {
        get
        {
            // Totals is read through a null-conditional here, so a report without totals counts as
            // nothing lost.
            var totals = Report?.Totals;
            // With no report the card reads 0, not blank.
            return totals is null ? 0
                : totals.Rejected + totals.NotAnswered + totals.Expired + totals.NotCollected
                + totals.DeliveryFailed;
        }
    }

    /// <summary>
    /// The hour labels along the grid's columns — every hour from the earliest to the
    /// latest the server returned. Empty when the server returned nothing.
    /// </summary>
    public IReadOnlyList<int> HeatHours
    {
        get
        {
            var heat = Report?.Heat;
            // Guards Min and Max, which throw on an empty sequence.
            if (heat is not { Count: > 0 }) return new List<int>();
            var from = heat.Min(c => c.Hour);
            var to   = heat.Max(c => c.Hour);
            // Hours with no cell inside the span still get a column, so the axis has no gaps; e.g.
            // cells at hours 8 and 11 give 8, 9, 10, 11.
            return Enumerable.Range(from, to - from + 1).ToList();
        }
    }

    /// <summary>The biggest cell — the denominator of every cell's tint.</summary>
    public int HeatMax
    {
        get
        {
            var heat = Report?.Heat;
            // Zero when there are no cells, which HeatShade treats as "paint everything flat".
            return heat is { Count: > 0 } ? heat.Max(c => c.Orders) : 0;
        }
    }

    /// <summary>One cell's orders, or 0 when the server had none there.</summary>
    public int HeatAt(DayOfWeek day, int hour) =>
        Report?.Heat.FirstOrDefault(c => c.Day == day && c.Hour == hour)?.Orders ?? 0;

    /// <summary>
    /// The heat-map's tint for one cell, 0..1 — an empty result must not divide by zero, so
    /// it answers 0 (the grid paints everything flat) rather than NaN.
    /// </summary>
    public double HeatShade(DayOfWeek day, int hour) =>
        HeatMax > 0 ? HeatAt(day, hour) / (double)HeatMax : 0;

    /// <summary>Forget the last answer.</summary>
    public void Invalidate() => Report = null;

    /// <summary>
    /// Query the server for a date range. Returns false when the module is off (nothing to
    /// show, and no call is made) or when the query fails.
    /// </summary>
    public async Task<bool> LoadAsync(DateTime from, DateTime to)
    {
        // With the module off, nothing changes: the previous report and error stay as they were.
        if (!IsAvailable) return false;
        var version = ++_loadVersion;
        IsLoading = true;
        // The previous error is cleared before the call so a retry doesn't keep showing it while
        // loading.
        Error     = null;

        try
        {
            // The slice filters are read at call time; changing them afterwards does not refresh
            // the report until the next load.
            var result = await _reports.GetOnlineOrdersAsync(from, to, Fulfillment, Origin);
            if (version != _loadVersion) return result.IsSuccess;
            if (!result.IsSuccess)
            {
                Error  = result.ErrorMessage;
                // The old report is dropped so the page never shows numbers from an earlier range
                // next to this failure's message.
                Report = null;
                return false;
            }
            Report = result.Data;
            return true;
        }
        finally
        {
            // Runs on success, on failure and when the service call throws, so the loading state
            // is always cleared.
            if (version == _loadVersion) IsLoading = false;
        }
    }

    /// <summary>One decimal, rounded; null when the whole is zero — "0 of 0" isn't a rate.</summary>
    private static double? Percent(int? part, int? whole) =>
        part is { } p && whole is { } w && w > 0 ? Math.Round(100.0 * p / w, 1) : null;
}
