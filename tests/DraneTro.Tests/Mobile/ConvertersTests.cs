using System.Globalization;
using DraneTro.Contracts.Order;
using DraneTro.Core;
using DraneTro.Core.Services.Localization;
using DraneTro.Mobile.Converters;
using Microsoft.Maui.Controls;

namespace DraneTro.Tests.Mobile;

[Collection(nameof(MobileApp))]
public class ConvertersTests
{
    private static readonly CultureInfo Culture = CultureInfo.InvariantCulture;

    [Fact]
    public void Tr_converters_read_the_localization_service()
    {
        _ = MobileApp.App;
        DependencyResolver.GetService<ILocalizationService>().AddSupplement("en",
            new Dictionary<string, string> { ["tests.greeting"] = "Hello", ["tests.course"] = "Course {0}" });

        Assert.Equal("Hello", new TrKeyConverter().Convert("tests.greeting", typeof(string), null, Culture));
        Assert.Equal("", new TrKeyConverter().Convert(null, typeof(string), null, Culture));
        Assert.Equal("Course 2", new TrFormatConverter().Convert(2, typeof(string), "tests.course", Culture));
    }

    [Fact]
    public void Order_line_status_picks_its_own_style_or_the_plain_one()
    {
        var app = MobileApp.App;
        var converter = new OrderItemStatusStyleConverter();

        Assert.Same(app.Resources["OiStatusPending"], converter.Convert(OrderItemStatus.Pending, typeof(Style), null, Culture));
        Assert.Same(app.Resources["OiStatus"], converter.Convert(OrderItemStatus.Ready, typeof(Style), null, Culture));
    }
}
