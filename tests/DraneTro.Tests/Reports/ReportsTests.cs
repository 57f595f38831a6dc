using DraneTro.Api.Services;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Reports;
using DraneTro.Core.ViewModels.Reports;
using DraneTro.Tests.Inventory;

namespace DraneTro.Tests.Reports;

/// <summary>The reports: each view model built from Core's container, run against what the server stand-in counts.</summary>
public class ReportsTests
{
    static readonly TimeZoneInfo Venue = TimeZoneInfo.FindSystemTimeZoneById("Europe/Warsaw");

    static Task OrderAsync(BackOffice office, OrderType type, int quantity) =>
        office.Get<OrderService>().CreateAsync(new CreateOrderRequest(type, null, null, null, null, null, null,
            [new CreateOrderItemRequest(Guid.NewGuid(), "Soup", 12m, quantity, "Kitchen", [])]));

    [Fact]
    public async Task Rush_hour_counts_this_hours_dine_in_orders()
    {
        await using var office = await BackOffice.StartAsync();
        await OrderAsync(office, OrderType.DineIn, 2);
        await OrderAsync(office, OrderType.DineIn, 1);
        await OrderAsync(office, OrderType.TakeOut, 5);
        var rush = office.Create<RushHourReportViewModel>();
        rush.OrderType = OrderType.DineIn;
        rush.Metric = RushHourMetric.Items;
        var now = TimeZoneInfo.ConvertTime(DateTime.UtcNow, Venue);

        var loaded = await rush.LoadAsync(DateTime.UtcNow.AddDays(-1), DateTime.UtcNow.AddHours(1));

        Assert.True(loaded);
        Assert.Equal((2, 3), (rush.Report!.Totals.Orders, rush.Report.Totals.Items));
        Assert.Equal((now.DayOfWeek, now.Hour), (rush.Busiest!.Day, rush.Busiest.StartHour));
        Assert.Equal(3m, rush.ValueAt(now.DayOfWeek, now.Hour));
    }
}
