using System.Globalization;
using DraneTro.Api.Services;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Printer;
using DraneTro.Core.Helpers;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Offline;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Devices;
using DraneTro.Mobile.ViewModels.Payment;
using DraneTro.Mobile.ViewModels.Shell.OrderEntry;
using DraneTro.Mobile.ViewModels.Shell.OrderHistory;
using DraneTro.Mobile.ViewModels.Shell.RegisterConfiguration;
using DraneTro.Mobile.ViewModels.Shell.VirtualRegister;
using DraneTro.Mobile.Views.Payment;
using DraneTro.ServerStandIn;
using Microsoft.Extensions.DependencyInjection;
using ShellSection = DraneTro.Mobile.ViewModels.Main.ShellSection;

namespace DraneTro.Tests.App;

/// <summary>Jobs 7-10 and 13: ordering, paying, the kitchen and the fiscal day, on a device that serves the venue's print queue.</summary>
[Collection(nameof(AppRun))]
public class OrderingTests
{
    /// <summary>A device enrolled as the venue's print agent (the seed's agent key) that remembers its organization.</summary>
    static Task<AppRun> StartAgentDeviceAsync() => AppRun.StartAsync(("organization_slug", "demo"),
        ("po_print_agent_role_v1", """{"enabled":true,"agentKey":"demo-agent-key","deviceName":"Kitchen PC"}"""));

    /// <summary>
    /// Ends a run as a process that ends does: its pages, shell views and view models are never finalized. Their
    /// finalizers dispose view models through the app's container, which the run disposes at its end; so what is
    /// already garbage is finalized now, while the container lives, and the rest is kept.
    /// </summary>
    static IAsyncDisposable Ending(AppRun app) => new RunEnd(app);

    static readonly List<object> Ended = [];

    sealed class RunEnd(AppRun app) : IAsyncDisposable
    {
        public ValueTask DisposeAsync()
        {
            lock (Ended) Ended.Add((app.Window, app.Resolve<IServiceProvider>()));
            GC.Collect();
            GC.WaitForPendingFinalizers();
            return ValueTask.CompletedTask;
        }
    }

    /// <summary>Signs the owner in with her password and opens a section from the drawer.</summary>
    static async Task<TVm> OpenAsync<TVm>(AppRun app, ShellSection section) where TVm : class
    {
        await app.SignInAsync();
        return await app.GoToAsync<TVm>(section);
    }

    static async Task PickAsync(AppRun app, OrderEntryViewModel order, string section, string item)
    {
        await app.WaitUntilAsync(() => order.Sections.Any(s => s.Name == section), "the menu");
        await app.RunAsync(order.Sections.Single(s => s.Name == section).SelectCommand);
        await app.RunAsync((await app.WaitForAsync(() => order.Items.SingleOrDefault(r => r.Item.Name == item), item)).AddCommand);
    }

    /// <summary>Job 7: a burger with bacon and a lemonade on the check, its total, sent; the kitchen ticket prints.</summary>
    [Fact]
    public async Task A_new_order_with_a_modifier_is_sent_and_its_kitchen_ticket_prints()
    {
        await using var app = await StartAgentDeviceAsync();
        await using var end = Ending(app);
        var order = (await OpenAsync<OrderEntryHostViewModel>(app, ShellSection.NewOrder)).Order;

        await PickAsync(app, order, "Mains", "Burger");
        await app.RunAsync(order.CustomizerGroups.SelectMany(g => g.Modifiers).Single(m => m.Modifier.Name == "Bacon").ToggleCommand);
        await app.RunAsync(order.ConfirmCustomizerCommand);
        await PickAsync(app, order, "Drinks", "Lemonade");
        var total = await app.OnUi(() => order.Total);
        await app.RunAsync(order.ApplyOrderCommand);

        Assert.Equal(32m + 6m + 12m, total);
        Assert.Null(order.SubmitError);
        Assert.True(app.EscPos.Jobs.TryTake(out var ticket, TimeSpan.FromSeconds(30)));
        Assert.Contains("Burger", EscPosSink.TextOf(ticket));
        Assert.Contains("Bacon", EscPosSink.TextOf(ticket));
    }

    /// <summary>Takes pierogi and a lemonade (40.00) in a new order and sends it.</summary>
    static async Task SendOrderAsync(AppRun app)
    {
        var order = (await OpenAsync<OrderEntryHostViewModel>(app, ShellSection.NewOrder)).Order;
        await PickAsync(app, order, "Mains", "Pierogi");
        await PickAsync(app, order, "Drinks", "Lemonade");
        await app.RunAsync(order.ApplyOrderCommand);
        Assert.Null(order.SubmitError);
    }

    static async Task TapAsync(AppRun app, PaymentSheetViewModel sheet, Func<PaymentMethodOption, bool> tile, params string[] keys)
    {
        foreach (var key in keys) await app.RunAsync(sheet.PressKeyCommand, key);
        await app.RunAsync(sheet.SideTiles.Single(tile).ChooseCommand);
        await app.RunAsync(sheet.ConfirmPayCommand);
    }

    /// <summary>Opens the register from the drawer, picks the one open check and opens its payment sheet.</summary>
    static async Task<PaymentSheetViewModel> OpenPaymentAsync(AppRun app)
    {
        var register = await app.GoToAsync<VirtualRegisterViewModel>(ShellSection.VirtualRegister);
        var check = await app.WaitForAsync(() => register.Groups.SingleOrDefault(), "the open check");
        await app.RunAsync(check.ToggleCommand);
        await app.RunAsync(check.Single.PayCommand);
        await app.WaitUntilAsync(() => register.PaySheet.IsOpen, "the payment sheet");
        return register.PaySheet;
    }

    /// <summary>Job 8: the open check in the register, paid in two parts, 15.00 by card and the rest in cash; the fiscal receipt prints.</summary>
    [Fact]
    public async Task The_register_splits_an_open_check_between_card_and_cash_and_its_fiscal_receipt_prints()
    {
        await using var app = await StartAgentDeviceAsync();
        await using var end = Ending(app);
        await SendOrderAsync(app);
        await app.Resolve<SettingsService>().UpsertOrganizationSettingsAsync([new UpsertSettingRequest("order.splitreceipt.enabled", "true")]);

        var sheet = await OpenPaymentAsync(app);
        Assert.True(sheet.SplitMode);
        await TapAsync(app, sheet, t => t.IsWash, "1", "5", "0", "0");
        var left = await app.OnUi(() => sheet.Remaining);
        await TapAsync(app, sheet, t => t.IsCash);

        Assert.Equal(25m, left);
        Assert.True(app.Posnet.Documents.TryTake(out var receipt, TimeSpan.FromSeconds(30)));
        Assert.Contains(receipt, c => c.Contains("Pierogi"));
    }

    /// <summary>Job 9: an order paid in cash at the register is in the order history, paid.</summary>
    [Fact]
    public async Task Order_history_shows_the_paid_order()
    {
        await using var app = await AppRun.StartWithOrganizationAsync();
        await using var end = Ending(app);
        await SendOrderAsync(app);
        await TapAsync(app, await OpenPaymentAsync(app), t => t.IsCash);

        var history = await app.GoToAsync<OrderHistoryViewModel>(ShellSection.OrderHistory);
        var row = await app.WaitForAsync(() => history.Days.SelectMany(d => d.Orders).SingleOrDefault(), "the paid order");

        Assert.Equal(PaymentStatus.Paid, row.Order.PaymentStatus);
        Assert.Equal(["Pierogi", "Lemonade"], row.Items.Select(i => i.Name));
        Assert.Equal(40m, row.DisplayTotal);
    }

    /// <summary>
    /// Issue 33: the register's payment sheet, through its controls: a coupon applied in the discount panel lowers what
    /// is due from 40.00 to 36.00, and cancelling the panel drops it; 50.00 typed on the keypad (a mistyped 9 cleared
    /// with its delete key, the last two zeros with its 00 key), the Cash tile, the confirmation, the 10.00 change
    /// shown; the check is paid in cash and its fiscal receipt prints on Posnet.
    /// </summary>
    [Fact]
    public async Task The_payment_sheet_lowers_the_due_by_a_coupon_and_takes_cash_with_change_through_its_controls()
    {
        await using var app = await StartAgentDeviceAsync();
        await using var end = Ending(app);
        await SendOrderAsync(app);
        await OpenPaymentAsync(app);
        var page = (await app.CurrentPageAsync())!;
        static bool Shown(Element e) => e is not VisualElement { IsVisible: false } && (e.Parent is null || Shown(e.Parent));
        Task<T> ShownAsync<T>(Func<T, bool> which, string what) where T : Element =>
            app.WaitForAsync(() => page.GetVisualTreeDescendants().OfType<PaymentSheetView>().SelectMany(v => v.GetVisualTreeDescendants())
                .OfType<T>().FirstOrDefault(e => Shown(e) && which(e)), what);
        async Task TapAsync(string text) { var b = await ShownAsync<Button>(b => b.Text == text, text); await app.RunAsync(b.Command, b.CommandParameter); }
        async Task TileAsync(string label) => await app.RunAsync((await ShownAsync<PaymentTileView>(t => t.GetVisualTreeDescendants().OfType<Label>().Any(l => l.Text == label), label))
            .GetVisualTreeDescendants().OfType<Button>().Single().Command);
        Task<Label> AmountAsync(decimal amount) => ShownAsync<Label>(l => l.Text == PriceFormatter.FormatPrice(amount, app.Resolve<ModuleService>()), $"{amount} shown");

        await TileAsync("Discount");
        var coupon = await ShownAsync<Entry>(e => e.Placeholder == "Coupon code", "the coupon field");
        await app.SetAsync(() => coupon.Text = "welcome10");
        await TapAsync("Apply");
        await ShownAsync<Label>(l => l.Text == "WELCOME10", "the coupon's chip");
        await AmountAsync(36m);
        await TapAsync("Cancel");
        await AmountAsync(40m);
        foreach (var key in new[] { "9", "X", "5", "0", "00" })
        {
            var tap = (await ShownAsync<Border>(b => b.GestureRecognizers.OfType<TapGestureRecognizer>().Any(t => Equals(t.CommandParameter, key)), key))
                .GestureRecognizers.OfType<TapGestureRecognizer>().Single();
            await app.RunAsync(tap.Command, tap.CommandParameter);
        }
        await AmountAsync(50m);
        await TileAsync("Cash");
        await ShownAsync<Label>(l => l.Text == "Take the payment by", "the confirmation");
        await TapAsync("Pay");
        await AmountAsync(10m);
        await TapAsync("OK");
        var state = app.Server!.Services.GetRequiredService<State>();
        var paid = await app.WaitForAsync(() => { lock (state.Gate) return state.Orgs[0].Orders.SingleOrDefault(o => o.PaymentStatus == PaymentStatus.Paid); }, "the paid check");

        Assert.Equal(PaymentMethod.Cash, paid.PaymentMethod);
        Assert.True(app.Posnet.Documents.TryTake(out var receipt, TimeSpan.FromSeconds(30)));
        Assert.Contains(receipt, c => c.Contains("Pierogi"));
    }

    /// <summary>
    /// Job 13: a check sent while the server is down waits in the outbox, and reaches the server when it comes back
    /// (on the state it kept, as a server restarted on its database does).
    /// </summary>
    [Fact]
    public async Task An_order_sent_while_the_server_is_down_is_queued_and_sent_when_it_returns()
    {
        await using var app = await AppRun.StartWithOrganizationAsync();
        await using var end = Ending(app);
        var order = (await OpenAsync<OrderEntryHostViewModel>(app, ShellSection.NewOrder)).Order;
        await PickAsync(app, order, "Desserts", "Cheesecake");
        var state = app.Server!.Services.GetRequiredService<State>();
        await app.ServerDownAsync();

        await app.RunAsync(order.ApplyOrderCommand);
        var queued = await app.Resolve<IOrderOutbox>().PendingCountAsync();
        await using var back = await StandIn.StartAsync(AppRun.ServerUrl, state: state);
        var sent = await app.WaitForAsync(() => { lock (state.Gate) return state.Orgs[0].Orders.SingleOrDefault(o => o.Status == OrderStatus.Submitted); }, "the order sent");
        await app.WaitUntilAsync(async () => await app.Resolve<IOrderOutbox>().PendingCountAsync() == 0, "the outbox drained");

        Assert.Equal(1, queued);
        Assert.Equal("Cheesecake", sent.Items.Single().Name);
    }

    /// <summary>The server's last job of the type that has ended, completed or failed.</summary>
    static PrintJobDto? LastEndedJob(AppRun app, PrintJobType type)
    {
        var state = app.Server!.Services.GetRequiredService<State>();
        lock (state.Gate) return state.Orgs[0].Jobs.Select(j => j.Dto).LastOrDefault(j => j.Type == type && j.Status is PrintJobStatus.Completed or PrintJobStatus.Failed);
    }

    /// <summary>
    /// Issue 25: the register configuration's page shows its view model: the fiscal card of the venue's agent with the
    /// day's state, and the close-day button, tapped on the page, closes the day: the daily report prints on Posnet and
    /// the page shows it as the last report.
    /// </summary>
    [Fact]
    public async Task The_register_configuration_page_shows_the_fiscal_day_and_its_button_closes_it()
    {
        await using var app = await StartAgentDeviceAsync();
        await using var end = Ending(app);
        var state = app.Server!.Services.GetRequiredService<State>();
        await app.WaitUntilAsync(() => { lock (state.Gate) return state.Orgs[0].AgentSeenAt is not null; }, "the print agent's first poll");
        await OpenAsync<RegisterConfigurationViewModel>(app, ShellSection.RegisterConfiguration);
        var page = (await app.CurrentPageAsync())!;
        static bool Shown(Element e) => e is not VisualElement { IsVisible: false } && (e.Parent is null || Shown(e.Parent));
        Task<Label> LabelAsync(string text) => app.WaitForAsync(() => page.GetVisualTreeDescendants().OfType<Label>().FirstOrDefault(l => l.Text == text && Shown(l)), text);

        await LabelAsync("Fiscal day closed");
        var close = await app.WaitForAsync(() => page.GetVisualTreeDescendants().OfType<Button>().SingleOrDefault(b => b.Text == "Close the fiscal day" && Shown(b)), "the close-day button");
        await app.RunAsync(close.Command);
        var report = LastEndedJob(app, PrintJobType.DailyReport)!;

        Assert.True(app.Posnet.Documents.TryTake(out var printed, TimeSpan.FromSeconds(30)));
        Assert.Contains(printed, c => c.StartsWith("$dailyrep"));
        Assert.Equal(PrintJobStatus.Completed, report.Status);
        await LabelAsync(string.Create(CultureInfo.InvariantCulture, $"{report.CompletedAt!.Value.ToLocalTime():yyyy-MM-dd HH:mm} · #{report.FiscalNumber}"));
    }

    /// <summary>
    /// Issues 15 and 16: with a footer block saved in the register configuration, an order of pierogi (8 %) and a
    /// lemonade (23 %) paid in the register prints on Posnet in VAT groups B and A with the footer after the fiscal
    /// part, and its job completes; the register configuration then shows the fiscal day open, and after it is
    /// closed, closed with the report's time and number.
    /// </summary>
    [Fact]
    public async Task A_paid_order_prints_its_vat_groups_and_footer_and_opens_the_fiscal_day_until_it_is_closed()
    {
        await using var app = await StartAgentDeviceAsync();
        await using var end = Ending(app);
        await SendOrderAsync(app);
        var config = (await app.GoToAsync<RegisterConfigurationViewModel>(ShellSection.RegisterConfiguration)).Config;
        await app.WaitUntilAsync(() => config.HasPrintSettings, "the print settings");
        await app.RunAsync(config.OpenFooterEditorCommand);
        await app.RunAsync(config.AddFooterBlockCommand);
        await app.SetAsync(() => config.FooterEditRows[0].Text = "Thank you, come again");
        await app.RunAsync(config.SaveFooterBlocksCommand);

        await TapAsync(app, await OpenPaymentAsync(app), t => t.IsCash);
        Assert.True(app.Posnet.Documents.TryTake(out var receipt, TimeSpan.FromSeconds(30)));
        var job = await app.WaitForAsync(() => LastEndedJob(app, PrintJobType.FiscalReceipt), "the receipt's job");
        config = (await app.GoToAsync<RegisterConfigurationViewModel>(ShellSection.RegisterConfiguration)).Config;
        await app.WaitUntilAsync(() => !config.IsLoading, "the register configuration");
        var open = await app.OnUi(() => config.FiscalDaySummary);
        await app.RunAsync(config.CloseFiscalDayCommand);
        var report = LastEndedJob(app, PrintJobType.DailyReport)!;

        Assert.Contains("$prnlinadd#in=Pierogi#pr=28.00#vg=B#il=1;", receipt);
        Assert.Contains("$prnlinadd#in=Lemonade#pr=12.00#vg=A#il=1;", receipt);
        Assert.Equal(["$prnnline#tx=Thank you, come again#fa=1;", "$prnnlast;"], receipt.SkipWhile(c => !c.StartsWith("$prnfprintend")).Skip(1));
        Assert.Equal(PrintJobStatus.Completed, job.Status);
        Assert.Equal("Fiscal day open", open);
        Assert.Equal("Fiscal day closed", await app.OnUi(() => config.FiscalDaySummary));
        Assert.Equal(string.Create(CultureInfo.InvariantCulture, $"{report.CompletedAt!.Value.ToLocalTime():yyyy-MM-dd HH:mm} · #{report.FiscalNumber}"),
            await app.OnUi(() => config.LastReportText));
    }
}
