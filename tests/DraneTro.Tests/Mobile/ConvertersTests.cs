/*
 * Checks the app's XAML value converters by calling Convert directly, outside any binding, with
 * the invariant culture passed in. Tests that need the app's localization or resources touch
 * MobileApp.App first, which builds the service container, initializes DependencyResolver and
 * creates the application once. The class joins the MobileApp collection so it runs on its own,
 * because that service locator is shared app-wide.
 */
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
        // The first use of MobileApp builds the container and calls DependencyResolver.Initialize,
        // so it has to come before GetService.
        _ = MobileApp.App;
        // Adds two keys under "en" for the converters below to look up; the format key has a {0}
        // placeholder that TrFormatConverter fills from the bound value.
        DependencyResolver.GetService<ILocalizationService>().AddSupplement("en",
            new Dictionary<string, string> { ["tests.greeting"] = "Hello", ["tests.course"] = "Course {0}" });

        Assert.Equal("Hello", new TrKeyConverter().Convert("tests.greeting", typeof(string), null, Culture));
        // A null key gives the empty string, not null.
        Assert.Equal("", new TrKeyConverter().Convert(null, typeof(string), null, Culture));
        // The key comes in as the converter parameter and the bound value fills {0}, so "Course
        // {0}" with 2 becomes "Course 2".
        Assert.Equal("Course 2", new TrFormatConverter().Convert(2, typeof(string), "tests.course", Culture));
    }

    /// <summary>With no currency set for the venue, amounts show as plain two-decimal numbers.</summary>
    [Fact]
    public void Price_converters_format_amounts_adjustments_and_modifier_values()
    {
        _ = MobileApp.App;
        var culture = CultureInfo.CurrentCulture;
        // Sets the thread's culture as well as passing one, so the output uses invariant
        // formatting whichever culture the converters read; the finally block puts the caller's
        // culture back.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        try
        {
            Assert.Equal("12.50", new PriceConverter().Convert(12.5m, typeof(string), null, Culture));
            // A positive adjustment gets a leading "+" and a negative one keeps its "-", both with
            // two decimals.
            Assert.Equal("+2.00", new PriceAdjustmentConverter().Convert(2m, typeof(string), null, Culture));
            Assert.Equal("-2.00", new PriceAdjustmentConverter().Convert(-2m, typeof(string), null, Culture));
            var modifier = new ModifierValueConverter();
            // The input is a two-item array of amount and flag: true shows a percentage (10 gives
            // "+10%"), false shows a signed price, and zero shows a dash.
            Assert.Equal("+10%", modifier.Convert([10m, true], typeof(string), null, Culture));
            Assert.Equal("+2.00", modifier.Convert([2m, false], typeof(string), null, Culture));
            Assert.Equal("—", modifier.Convert([0m, false], typeof(string), null, Culture));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void Emptiness_converters_count_a_false_bool_as_empty()
    {
        // A false bool counts as empty and a true one as not empty.
        Assert.Equal((true, false), (new IsNullOrEmptyConverter().Convert(false, typeof(bool), null, Culture),
            new IsNullOrEmptyConverter().Convert(true, typeof(bool), null, Culture)));
        Assert.Equal(true, new IsNotNullOrEmptyConverter().Convert(true, typeof(bool), null, Culture));
    }

    [Fact]
    public void Order_line_status_picks_its_own_style_or_the_plain_one()
    {
        var app = MobileApp.App;
        var converter = new OrderItemStatusStyleConverter();

        // Assert.Same requires the exact Style instance from the app's resources: Pending has its
        // own keyed style, while Ready falls back to the plain OiStatus one.
        Assert.Same(app.Resources["OiStatusPending"], converter.Convert(OrderItemStatus.Pending, typeof(Style), null, Culture));
        Assert.Same(app.Resources["OiStatus"], converter.Convert(OrderItemStatus.Ready, typeof(Style), null, Culture));
    }
}
