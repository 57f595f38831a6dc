using System.Text.Json.Serialization;

namespace DraneTro.Contracts.Reports;

/// <summary>
/// Grouping modes for the waiting-time report.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum OrdersGroupBy { OrderType = 1, Station, Category, Source }
