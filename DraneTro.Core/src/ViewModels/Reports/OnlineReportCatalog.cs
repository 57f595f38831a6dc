using DraneTro.Contracts.OnlineOrdering;

namespace DraneTro.Core.ViewModels.Reports;

/// <summary>The choices of the online reports' filters and the day rows of their grids.</summary>
public static class OnlineReportCatalog
{
    public static IReadOnlyList<OnlineFulfillment> Fulfillments { get; } = Enum.GetValues<OnlineFulfillment>();

    public static IReadOnlyList<OnlineOrderOrigin> Origins { get; } = Enum.GetValues<OnlineOrderOrigin>();

    /// <summary>Monday first, Sunday last.</summary>
    public static IReadOnlyList<DayOfWeek> Week { get; } =
    [
        DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday,
        DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday,
    ];
}
