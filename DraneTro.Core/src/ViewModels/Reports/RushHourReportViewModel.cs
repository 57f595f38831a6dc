/*
 * Builds a rush-hour heatmap from a report fetched for a date range, metric and optional order
 * type. LoadAsync stores the report. Hour range, cell values, shading, busiest window and capacity
 * percentages are all computed from it on each read, and bound views are notified whenever the
 * report changes. A version counter lets Invalidate and newer loads discard older results.
 * Capacity figures appear only when the Tables module is on and the report has tables.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Reports;
using DraneTro.Core.Services.Modules;

namespace DraneTro.Core.ViewModels.Reports;

public partial class RushHourReportViewModel : ObservableObject
{
    public static IReadOnlyList<RushHourMetric> Metrics { get; } =
    [
        RushHourMetric.Orders, RushHourMetric.Items, RushHourMetric.Revenue
    ];

    public static IReadOnlyList<OrderType> OrderTypes { get; } =
        Enum.GetValues<OrderType>();

    public static IReadOnlyList<DayOfWeek> Week => OnlineOrdersReportViewModel.Week;

    private readonly ReportService _reports;
    private readonly ModuleService _modules;

    /// <summary>
    /// Once a report is loaded, cell values follow the report's own metric, so changing this alone
    /// changes nothing shown until the next load.
    /// </summary>
    [ObservableProperty]
    private RushHourMetric _metric = RushHourMetric.Orders;

    [ObservableProperty] private OrderType? _orderType;

    /// <summary>
    /// Each property derived from Report must be listed here, or bound views won't refresh when a
    /// new report arrives.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(Hours), nameof(CellMax), nameof(IsEmpty),
        nameof(Busiest), nameof(ShowsCapacity), nameof(PeakTables),
        nameof(PeakGuests), nameof(TablesPercent), nameof(SeatsPercent))]
    private RushHourReportDto? _report;

    [ObservableProperty] private bool _isLoading;
    [ObservableProperty] private string? _error;
    /// <summary>
    /// Bumped by every load and by Invalidate; a load applies its result only while its version is
    /// still the latest.
    /// </summary>
    private int _loadVersion;

    public RushHourReportViewModel(ReportService reports, ModuleService modules)
    {
        _reports = reports;
        _modules = modules;
    }

    /// <summary>
    /// True only for a loaded report with zero total orders; no report is not empty.
    /// </summary>
    public bool IsEmpty => Report is { Totals: { Orders: 0 } };
    /// <summary>
    /// The first window is taken as the busiest, so this relies on the order the report returns.
    /// </summary>
    public RushHourWindowDto? Busiest => Report?.Windows.FirstOrDefault();

    /// <summary>Capacity lines have nothing to divide by when Tables is off.</summary>
    public bool ShowsCapacity => _modules.IsTablesEnabled && Report?.Capacity is { Tables: > 0 };

    /// <summary>
    /// DefaultIfEmpty makes an empty cell list give 0 instead of throwing.
    /// </summary>
    public int PeakTables => Report?.Cells.Select(c => c.PeakTables).DefaultIfEmpty().Max() ?? 0;
    public int PeakGuests => Report?.Cells.Select(c => c.PeakGuests).DefaultIfEmpty().Max() ?? 0;
    /// <summary>
    /// ShowsCapacity has already checked Report and its Capacity. Zero seats makes Percent return
    /// null.
    /// </summary>
    public double? TablesPercent => ShowsCapacity ? Percent(PeakTables, Report!.Capacity.Tables) : null;
    public double? SeatsPercent => ShowsCapacity ? Percent(PeakGuests, Report!.Capacity.Seats) : null;

    /// <summary>Percent of capacity used by a specific window's peak.</summary>
    public double? TablesPercentOf(int peakTables) =>
        ShowsCapacity ? Percent(peakTables, Report!.Capacity.Tables) : null;

    public IReadOnlyList<int> Hours
    {
        get
        {
            var cells = Report?.Cells;
            if (cells is not { Count: > 0 }) return new List<int>();
            // Fills gaps between the extremes, so cells at hours 9 and 13 give 9 through 13.
            var first = cells.Min(c => c.Hour);
            var last = cells.Max(c => c.Hour);
            return Enumerable.Range(first, last - first + 1).ToList();
        }
    }

    public RushHourCellDto? CellAt(DayOfWeek day, int hour) =>
        Report?.Cells.FirstOrDefault(c => c.Day == day && c.Hour == hour);

    /// <summary>Value for one cell under the selected metric.</summary>
    public decimal ValueAt(DayOfWeek day, int hour) =>
        CellAt(day, hour) is { } cell ? Value(cell) : 0m;

    /// <summary>Largest cell under the selected metric, for shading.</summary>
    public decimal CellMax => Report?.Cells is { Count: > 0 } cells ? cells.Max(Value) : 0m;

    /// <summary>0 to 1, for shading a cell.</summary>
    public double Shade(DayOfWeek day, int hour) =>
        CellMax > 0 ? (double)(ValueAt(day, hour) / CellMax) : 0;

    /// <summary>
    /// The end hour is exclusive, so a window from 18 to 21 covers 18, 19 and 20.
    /// </summary>
    public bool InWindow(DayOfWeek day, int hour) =>
        Report?.Windows.Any(w => w.Day == day && hour >= w.StartHour && hour < w.EndHour) == true;

    public void Invalidate()
    {
        // Any load still in flight will see a newer version, drop its result and leave IsLoading
        // as set here.
        _loadVersion++;
        IsLoading = false;
        Report = null;
    }

    public async Task<bool> LoadAsync(DateTime from, DateTime to)
    {
        var version = ++_loadVersion;
        IsLoading = true;
        Error = null;
        try
        {
            var result = await _reports.GetRushHourAsync(from, to, Metric, OrderType);
            // A stale result returns false without touching Error or Report.
            if (version != _loadVersion) return false;
            if (!result.IsSuccess)
            {
                Error = result.ErrorMessage;
                Report = null;
                return false;
            }
            Report = result.Data!;
            return true;
        }
        finally
        {
            // Only the latest load clears the flag, so an older one finishing can't hide a newer
            // load's progress.
            if (version == _loadVersion) IsLoading = false;
        }
    }

    private decimal Value(RushHourCellDto c) =>
        (Report?.Metric ?? Metric) switch
        {
            RushHourMetric.Items => c.Items,
            RushHourMetric.Revenue => c.Revenue,
            _ => c.Orders
        };

    /// <summary>
    /// Rounds to one decimal, so 3 of 7 tables gives 42.9. A zero whole gives null instead of
    /// dividing by zero.
    /// </summary>
    private static double? Percent(int part, int whole) =>
        whole > 0 ? Math.Round(100.0 * part / whole, 1) : null;
}
