namespace DraneTro.Contracts.Reports;

/// <summary>
/// What the rush-hour report measures.
/// </summary>
public enum RushHourMetric { Orders = 1, Items, Revenue }
