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
using DraneTro.Mobile.Controls.SelectDropdown;
using DraneTro.Mobile.Controls.ToggleSwitch;
using DraneTro.Mobile.Controls.TintedImage;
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
    internal static IAsyncDisposable Ending(AppRun app) => new RunEnd(app);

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

    /// <summary>
    /// The order page on a narrow screen, through its controls: the menu's category card and its list's
    /// rows add pierogi and a lemonade, the check's second line gets a note in the note dialog, Send prints the
    /// kitchen ticket with it; on the next check, Pay opens the pay sheet on the same page.
    /// </summary>
    [Fact]
    public async Task The_order_page_on_a_narrow_screen_adds_from_the_list_notes_a_line_sends_and_opens_the_pay_sheet()
    {
        await using var app = await StartAgentDeviceAsync();
        await using var end = Ending(app);
        var host = await OpenAsync<OrderEntryHostViewModel>(app, ShellSection.NewOrder);
        var shell = (await app.CurrentPageAsync())!;
        var page = await app.WaitForAsync(() => shell.GetVisualTreeDescendants().OfType<DraneTro.Mobile.Views.Shell.OrderEntry.OrderEntryView>().FirstOrDefault(), "the order page");
        await app.OnUi(() => ((IView)page).Arrange(new Rect(0, 0, 390, 800)));
        Task<Button> ButtonAsync(Element root, Func<Button, bool> which, string what) => app.ShownAsync<Button>(root, b => which(b) && b.IsEnabled, what);
        async Task AddFromListAsync(string section, string item)
        {
            var order = host.Order;
            await app.TapAsync(await ButtonAsync(page, b => b.Command == order.ShowMenuCommand, "the menu switch"));
            await app.TapAsync(await ButtonAsync(page, b => b.BindingContext is CatalogSectionCard s && s.Name == section && b.Command == s.SelectCommand, section));
            var list = page.FindByName<CollectionView>("ItemList");
            var row = await app.WaitForAsync(() => AppRun.IsShown(list) ? (list.ItemsSource as IEnumerable<CatalogItemRow>)?.SingleOrDefault(r => r.Item.Name == item) : null, item);
            var view = await app.OnUi(() => (View)list.ItemTemplate.CreateContent());
            await app.OnUi(() => view.BindingContext = row);
            await app.TapAsync(await ButtonAsync(view, b => b.Command == row.AddCommand, item));
            await app.TapAsync(await ButtonAsync(page, b => b.Command == order.ShowCheckCommand, "the check switch"));
        }

        Assert.False(host.Order.IsSplitLayout);
        await AddFromListAsync("Mains", "Pierogi");
        await AddFromListAsync("Drinks", "Lemonade");
        var order = host.Order;
        var lemonade = order.Lines[1];
        var rows = page.FindByName<ContentView>("CheckHost").Content.FindByName<Layout>("CheckRowsBlock");
        await app.TapAsync(await ButtonAsync((Element)rows[1], b => b.Command == lemonade.OpenActionsCommand, "the line's actions"));
        await app.TapAsync(await ButtonAsync((Element)rows[1], b => b.Command == lemonade.EditNoteCommand, "the note button"));
        var noteDialog = page.FindByName<ContentView>("NoteDialogHost");
        await app.WaitForAsync(() => AppRun.ShownIn<Editor>(noteDialog).SingleOrDefault(), "the note dialog");
        await app.OnUi(() => noteDialog.GetVisualTreeDescendants().OfType<Editor>().Single().Text = "No ice");
        await app.TapAsync(await ButtonAsync(noteDialog, b => b.Command == order.SaveNoteCommand, "the note's save"));
        var noteShown = await app.OnUi(() => noteDialog.IsVisible);
        await app.TapAsync(await ButtonAsync(page, b => b.Command == order.ApplyOrderCommand, "Send"));

        Assert.False(noteShown);
        Assert.Null(order.SubmitError);
        Assert.True(app.EscPos.Jobs.TryTake(out var ticket, TimeSpan.FromSeconds(30)));
        Assert.Contains("Pierogi", EscPosSink.TextOf(ticket));
        Assert.Contains("No ice", EscPosSink.TextOf(ticket));

        // The sent check's preview is left through its command (its controls are the preview's part of the page);
        // the next check starts on a page the shell builds anew.
        var sent = page;
        await app.RunAsync(order.ExitPreviewCommand);
        page = await app.WaitForAsync(() => shell.GetVisualTreeDescendants().OfType<DraneTro.Mobile.Views.Shell.OrderEntry.OrderEntryView>()
            .FirstOrDefault(v => v != sent && v.BindingContext is OrderEntryHostViewModel && AppRun.IsShown(v)), "the next check's page");
        host = (OrderEntryHostViewModel)page.BindingContext;
        await AddFromListAsync("Desserts", "Cheesecake");
        var paying = app.RunAsync((await ButtonAsync(page, b => b.Command == host.Order.PayCommand, "Pay")).Command);
        var sheetHost = page.FindByName<ContentView>("PaySheetHost");
        var sheet = await app.WaitForAsync(() => AppRun.IsShown(sheetHost) ? sheetHost.Content as PaymentSheetView : null, "the pay sheet");

        Assert.Same(host.PaySheet, await app.OnUi(() => sheet.BindingContext));
        await app.RunAsync(host.PaySheet.CloseCommand);
        await paying;
        Assert.False(await app.OnUi(() => host.Order.IsSubmitting));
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
    /// The register's cards tell checks apart: of two open checks, the one at a table shows its table mark and
    /// the paid one its paid badge; tapping a card selects it (its accent stroke) and dims the other.
    /// </summary>
    [Fact]
    public async Task The_register_marks_a_table_check_and_a_paid_one_and_a_tapped_card_dims_the_other()
    {
        await using var app = await AppRun.StartWithOrganizationAsync();
        await using var end = Ending(app);
        await app.SignInAsync();
        var orders = app.Resolve<OrderService>();
        CreateOrderRequest Soup(Guid? table) => new(OrderType.DineIn, table, table is null ? null : "T2", null, null, null, null,
            [new(Guid.NewGuid(), "Soup", 12m, 1, "Kitchen", [])]);
        await orders.CreateAsync(Soup(Guid.NewGuid()));
        await orders.ProcessPaymentAsync((await orders.CreateAsync(Soup(null))).Data!.Id, new ProcessPaymentRequest(PaymentMethod.Cash));

        var register = await app.GoToAsync<VirtualRegisterViewModel>(ShellSection.VirtualRegister);
        await app.WaitUntilAsync(() => register.Groups.Count == 2, "the two open checks");
        var page = (await app.CurrentPageAsync())!;
        var cards = await app.WaitForAsync(() => page.GetVisualTreeDescendants().OfType<Border>().Where(b => b.BindingContext is CheckGroupRow && b.Parent is VerticalStackLayout)
            .ToDictionary(b => ((CheckGroupRow)b.BindingContext).IsTable ? "table" : "paid") is { Count: 2 } found ? found : null, "the two cards");
        bool Shown(Element e, Element card) => e == card || (e is not VisualElement { IsVisible: false } && Shown(e.Parent, card));
        Task<bool> MarkedAsync(string card) => app.OnUi(() => cards[card].GetVisualTreeDescendants().OfType<TintedImage>()
            .Any(i => i.Source is FileImageSource { File: "table_manager_icon.png" } && Shown(i, cards[card])));
        Task<bool> BadgedAsync(string card) => app.OnUi(() => cards[card].GetVisualTreeDescendants().OfType<Label>().Any(l => l.Text == "Paid" && Shown(l, cards[card])));

        Assert.Equal((true, false), (await MarkedAsync("table"), await MarkedAsync("paid")));
        Assert.Equal((false, true), (await BadgedAsync("table"), await BadgedAsync("paid")));
        var toggle = await app.OnUi(() => cards["table"].GetVisualTreeDescendants().OfType<Button>().First(b => b.Command == ((CheckGroupRow)cards["table"].BindingContext).ToggleCommand));
        await app.RunAsync(toggle.Command);
        Assert.Equal((Application.Current!.Resources["LpAccentBrush"], 1d, 0.55d),
            await app.OnUi(() => (cards["table"].Stroke, cards["table"].Opacity, cards["paid"].Opacity)));
    }

    /// <summary>
    /// The register's payment sheet, through its controls: a coupon applied in the discount panel lowers what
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
        Task<T> ShownAsync<T>(Func<T, bool> which, string what) where T : Element =>
            app.WaitForAsync(() => page.GetVisualTreeDescendants().OfType<PaymentSheetView>().SelectMany(AppRun.ShownIn<T>).FirstOrDefault(which), what);
        async Task TapAsync(string text) => await app.TapAsync(await ShownAsync<Button>(b => b.Text == text, text));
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
    /// The register's filter bar: of a check by the owner and one by Jan, picking Jan on the staff dropdown
    /// leaves only his; paid on the sheet with the 20 % card found and chosen there, 68.00 is due 54.40, so 60.00 in cash
    /// is taken with 5.60 change, and the server records 54.40.
    /// </summary>
    [Fact]
    public async Task The_register_filters_by_waiter_and_its_sheet_lowers_the_due_by_a_card_chosen_on_it()
    {
        await using var app = await AppRun.StartWithOrganizationAsync();
        await using var end = Ending(app);
        await app.SignInAsync();
        await app.Resolve<DiscountCardService>().CreateAsync(new("Stały gość 20%", "Ewa", "Lis", "", "", [new(null, null, 20m)]));
        var orders = app.Resolve<OrderService>();
        Task<Guid> CheckAsync(decimal price) => orders.CreateAsync(new(OrderType.TakeOut, null, null, null, null, null, null,
            [new(Guid.NewGuid(), "Soup", price, 1, "Kitchen", [])])).ContinueWith(t => t.Result.Data!.Id);
        await CheckAsync(12m);
        var jans = await CheckAsync(68m);
        var state = app.Server!.Services.GetRequiredService<State>();
        var jan = Guid.Parse("00000000-0000-4000-8000-000000000092");
        lock (state.Gate) state.Orgs[0].Orders[^1] = state.Orgs[0].Orders[^1] with { CashierId = jan };

        var register = await app.GoToAsync<VirtualRegisterViewModel>(ShellSection.VirtualRegister);
        await app.WaitUntilAsync(() => register.Groups.Count == 1 && register.CreatorOptions.Count == 3, "the owner's check and the staff");
        var page = (await app.CurrentPageAsync())!;
        var staff = await app.ShownAsync<SelectDropdown>(page, d => d.ItemsSource is IReadOnlyList<CreatorOption>, "the staff filter");
        await app.OnUi(() => ((IButtonController)staff.GetVisualTreeDescendants().OfType<Button>().Single()).SendClicked());
        var row = await app.ShownAsync<Grid>(page, g => g.Children.OfType<Label>().Any(l => l.Text == "Jan Kowalski"), "Jan on the list");
        await app.OnUi(() => ((IButtonController)row.Children.OfType<Button>().Single()).SendClicked());
        var check = await app.WaitForAsync(() => register.Groups.SingleOrDefault(g => g.Single.Check.Id == jans), "only Jan's check");
        await app.RunAsync(check.ToggleCommand);
        await app.RunAsync(check.Single.PayCommand);
        Task<T> ShownAsync<T>(Func<T, bool> which, string what) where T : Element =>
            app.WaitForAsync(() => page.GetVisualTreeDescendants().OfType<PaymentSheetView>().SelectMany(AppRun.ShownIn<T>).FirstOrDefault(which), what);
        async Task TapAsync(Func<Button, bool> which, string what) => await app.TapAsync(await ShownAsync(which, what));
        Task<Label> AmountAsync(decimal amount) => ShownAsync<Label>(l => l.Text == PriceFormatter.FormatPrice(amount, app.Resolve<ModuleService>()), $"{amount} shown");

        await app.RunAsync((await ShownAsync<PaymentTileView>(t => t.GetVisualTreeDescendants().OfType<Label>().Any(l => l.Text == "Discount"), "Discount"))
            .GetVisualTreeDescendants().OfType<Button>().Single().Command);
        var search = await ShownAsync<Entry>(e => e.Placeholder == "Card number or owner", "the card search");
        await app.SetAsync(() => search.Text = "Lis");
        await TapAsync(b => b.Text == "Find", "Find");
        await TapAsync(b => b.CommandParameter is DiscountCardDto, "the card found");
        await TapAsync(b => b.Text == "OK", "OK");
        await AmountAsync(54.40m);
        foreach (var key in new[] { "6", "0", "00" })
            await app.RunAsync(register.PaySheet.PressKeyCommand, key);
        await app.RunAsync(register.PaySheet.SideTiles.Single(t => t.IsCash).ChooseCommand);
        await TapAsync(b => b.Text == "Pay", "Pay");
        await AmountAsync(5.60m);
        await TapAsync(b => b.Text == "OK", "OK");
        var paid = await app.WaitForAsync(() => { lock (state.Gate) return state.Orgs[0].Orders.SingleOrDefault(o => o.PaymentStatus == PaymentStatus.Paid); }, "the paid check");

        Assert.Equal((jans, 54.40m), (paid.Id, paid.Total));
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
    /// The register configuration's page shows its view model: the fiscal card of the venue's agent with the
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
        Task<Label> LabelAsync(string text) => app.ShownAsync<Label>(page, l => l.Text == text, text);

        await LabelAsync("Fiscal day closed");
        var close = await app.WaitForAsync(() => AppRun.ShownIn<Button>(page).SingleOrDefault(b => b.Text == "Close the fiscal day"), "the close-day button");
        await app.RunAsync(close.Command);
        var report = LastEndedJob(app, PrintJobType.DailyReport)!;

        Assert.True(app.Posnet.Documents.TryTake(out var printed, TimeSpan.FromSeconds(30)));
        Assert.Contains(printed, c => c.StartsWith("$dailyrep"));
        Assert.Equal(PrintJobStatus.Completed, report.Status);
        await LabelAsync(string.Create(CultureInfo.InvariantCulture, $"{report.CompletedAt!.Value.ToLocalTime():yyyy-MM-dd HH:mm} · #{report.FiscalNumber}"));
    }

    /// <summary>
    /// The register configuration's page, used through its controls: the order types switched on, their
    /// dialog opened from its button, takeout switched off and saved; a footer block added in the footer editor with
    /// its text and saved, which the next fiscal receipt carries; the fiscal printer picked as the receipt printer.
    /// </summary>
    [Fact]
    public async Task The_register_configuration_page_saves_the_order_types_the_receipt_footer_and_the_receipt_printer()
    {
        await using var app = await StartAgentDeviceAsync();
        await using var end = Ending(app);
        await SendOrderAsync(app);
        var config = (await app.GoToAsync<RegisterConfigurationViewModel>(ShellSection.RegisterConfiguration)).Config;
        await app.WaitUntilAsync(() => config.HasPrintSettings, "the print settings");
        var page = (await app.CurrentPageAsync())!;
        Task<T> ShownAsync<T>(Func<T, bool> which, string what) where T : Element =>
            app.WaitForAsync(() => AppRun.ShownIn<T>(page).SingleOrDefault(which), what);
        async Task PressAsync(string text) => await app.RunAsync((await ShownAsync<Button>(b => b.Text == text, text)).Command);
        // The control that a caption stands above.
        async Task<T> UnderAsync<T>(string caption)
        {
            var label = await ShownAsync<Label>(l => l.Text == caption, caption);
            return await app.OnUi(() => (T)((Layout)label.Parent)[((Layout)label.Parent).IndexOf(label) + 1]);
        }

        var orderType = await UnderAsync<Switch>("Order type");
        await app.SetAsync(() => orderType.IsToggled = true);
        await PressAsync("Order types");
        var takeout = await ShownAsync<Label>(l => l.Text == "Takeout", "the takeout row");
        await app.SetAsync(() => ((Grid)takeout.Parent.Parent).Children.OfType<ToggleSwitch>().Single().IsToggled = false);
        await PressAsync("Save");
        await PressAsync("Edit the receipt footer");
        await PressAsync("Add block");
        var text = await ShownAsync<Editor>(_ => true, "the block's text");
        await app.SetAsync(() => text.Text = "Thank you, come again");
        await PressAsync("Save");
        var printer = await UnderAsync<Picker>("Receipt printer");
        await app.SetAsync(() => printer.SelectedIndex = printer.Items.IndexOf("Fiscal printer"));
        await app.WaitUntilAsync(() => SettingsTests.ServerSetting(app, "order.receipt.printer") == "00000000-0000-4000-8000-000000000082", "the receipt printer saved");

        await TapAsync(app, await OpenPaymentAsync(app), t => t.IsCash);

        Assert.True(app.Posnet.Documents.TryTake(out var receipt, TimeSpan.FromSeconds(30)));
        Assert.DoesNotContain(((int)OrderType.TakeOut).ToString(CultureInfo.InvariantCulture), SettingsTests.ServerSetting(app, "order.types")!.Split(','));
        Assert.Contains("$prnnline#tx=Thank you, come again#fa=1;", receipt);
    }

    /// <summary>
    /// With a footer block saved in the register configuration, an order of pierogi (8 %) and a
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
