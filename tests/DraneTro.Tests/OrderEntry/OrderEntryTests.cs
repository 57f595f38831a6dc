/*
 * These tests drive the order screen's view model as staff tap it, mostly through Pick, which
 * selects a section and adds an item. They check the outcome on the server through OrderService,
 * in the printer service's jobs, on a local TCP printer sink, in the draft store or outbox, or in
 * toasts. Several tests start the till with one venue setting switched on, and one stops and
 * restarts the server partway through. Background effects are awaited by polling, either with
 * Till.UntilAsync or against the Wait bound here.
 */
using DraneTro.Api.Services;
using DraneTro.Contracts.Catalog;
using DraneTro.Contracts.Inventory;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Printer;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Offline;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.ViewModels;
using DraneTro.Core.ViewModels.OrderEntry;
using DraneTro.Devices;
using DraneTro.Lib.Services;
using DraneTro.Mobile.Infrastructure.Services.Offline;
using DraneTro.Mobile.Infrastructure.Services.Printing;
using DraneTro.PrintAgent.Printers;
using DraneTro.PrintAgent.Workers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DraneTro.Tests.OrderEntry;

/// <summary>Order entry at the till: the menu, the check, sending it, the offline outbox, the guest check, courses and stock.</summary>
public sealed class OrderEntryTests
{
    /// <summary>
    /// Wait bounds the outbox polling loop and each blocking take from a printer sink's job queue.
    /// </summary>
    static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    /// <summary>
    /// Single throws unless exactly one section and, once it is selected, exactly one row in Items
    /// carry the given name.
    /// </summary>
    internal static void Pick(Till till, string section, string item)
    {
        till.Order.Sections.Single(s => s.Name == section).SelectCommand.Execute(null);
        till.Order.Items.Single(r => r.Item.Name == item).AddCommand.Execute(null);
    }

    /// <summary>
    /// A null Data becomes an empty list, so callers can count or Single it without a null check.
    /// </summary>
    static async Task<List<OrderDto>> ServerOrders(Till till) => (await till.Get<OrderService>().GetTodaysAsync()).Data ?? [];

    [Fact]
    public async Task A_dish_picked_with_a_modifier_lands_on_the_check_with_its_price_in_the_total()
    {
        await using var till = await Till.StartAsync();

        Pick(till, "Mains", "Burger");
        // Picking Burger fills CustomizerGroups; Bacon is toggled there and then confirmed before
        // the next pick.
        till.Order.CustomizerGroups.SelectMany(g => g.Modifiers).Single(m => m.Modifier.Name == "Bacon").ToggleCommand.Execute(null);
        till.Order.ConfirmCustomizerCommand.Execute(null);
        Pick(till, "Drinks", "Lemonade");

        Assert.Equal(["Burger", "Lemonade"], till.Order.Lines.Select(l => l.Name));
        Assert.Equal(["Bacon"], till.Order.Lines[0].OrderModifiers.Select(m => m.Name));
        // Burger 32 plus Bacon 6 plus Lemonade 12 gives 50, so the modifier's price counts toward
        // the total with its dish.
        Assert.Equal(32m + 6m + 12m, till.Order.Total);
    }

    [Fact]
    public async Task Next_on_the_variant_step_opens_the_dishs_modifier_group_instead_of_skipping_it()
    {
        await using var till = await Till.StartAsync();
        till.Order.Sections.Single(s => s.Name == "Mains").SelectCommand.Execute(null);
        var burger = till.Order.Items.Single(r => r.Item.Name == "Burger").Item;
        // A copy of the burger with one variant made in the test, so the customizer opens on a
        // variant step.
        till.Order.OpenCustomizer(burger with { Variants = [new(Guid.NewGuid(), burger.Id, "Double", 40m, 1, true, OfferItemStatus.Active, null, null)] });

        till.Order.CustomizerNextCommand.Execute(null);

        Assert.True(till.Order.CustomizerVisible);
        // After Next, the customizer must stay open with the dish's first modifier group as the
        // current one.
        Assert.Same(till.Order.CustomizerGroups[0], till.Order.CustomizerCurrentGroup);
    }

    [Fact]
    public async Task A_sent_check_is_an_order_on_the_server_with_its_kitchen_ticket_queued()
    {
        await using var till = await Till.StartAsync();
        Pick(till, "Mains", "Pierogi");

        await till.Order.ApplyOrderCommand.ExecuteAsync(null);

        // Sending must create exactly one order on the server; its print jobs are then looked up
        // by that order's id.
        var order = Assert.Single(await ServerOrders(till));
        var jobs = (await till.Get<PrinterService>().GetJobsByOrderAsync(order.Id)).Data!;
        Assert.Null(till.Order.SubmitError);
        Assert.Equal((OrderStatus.Submitted, "Pierogi"), (order.Status, order.Items.Single().Name));
        Assert.Equal([PrintJobType.KitchenOrder], jobs.Select(j => j.Type));
        // After a successful send, the screen switches to preview mode.
        Assert.True(till.Order.IsPreviewMode);
    }

    [Fact]
    public async Task A_check_sent_while_the_server_is_down_waits_in_the_outbox_and_reaches_it_once_back()
    {
        await using var till = await Till.StartAsync();
        Pick(till, "Desserts", "Cheesecake");
        // The server stops after the pick, so only the send itself finds it unreachable.
        await till.StopServerAsync();

        await till.Order.ApplyOrderCommand.ExecuteAsync(null);
        // The pending count is read before the server comes back, when the check should still be
        // in the outbox, so 1 is expected.
        var waiting = await till.Get<IOrderOutbox>().PendingCountAsync();
        await till.StartServerAsync();
        // The till signs in again against the restarted server and then notifies the drain
        // coordinator, in that order.
        await till.SignInAsync();
        till.Get<OutboxDrainCoordinator>().OnSignedIn();
        var deadline = DateTime.UtcNow + Wait;
        List<OrderDto> sent;
        // The loop polls until the server has an order and the outbox is empty, or until Wait runs
        // out. The assignment inside the condition keeps the last fetched list for the assertions.
        while (((sent = await ServerOrders(till)).Count == 0 || await till.Get<IOrderOutbox>().PendingCountAsync() > 0) && DateTime.UtcNow < deadline)
            await Task.Delay(100);

        Assert.Equal(1, waiting);
        // A queued check gives a notice rather than a SubmitError.
        Assert.NotNull(till.Order.SubmitNotice);
        Assert.Equal("Cheesecake", Assert.Single(sent).Items.Single().Name);
        Assert.Equal(0, await till.Get<IOrderOutbox>().PendingCountAsync());
    }

    [Fact]
    public async Task A_guest_check_prints_and_books_the_order_that_sending_the_check_then_takes()
    {
        await using var printer = new EscPosSink();
        await using var till = await Till.StartAsync("order.precheck.bignumber");
        // Local printing is switched on only for the pre-check, aimed at the sink's TCP port on
        // loopback.
        till.Get<IAutonomousPrintSettingsStore>().Save(new AutonomousPrintSettings(
            Enabled: true,
            EnabledDocuments: LocallyPrintedDocuments.PreCheck,
            Printers: [new LocalPrinterTarget("front", "Front printer", PrinterTransportKind.Tcp, Host: "127.0.0.1", Port: printer.Port)],
            DefaultPrinterId: "front"));
        Pick(till, "Drinks", "Lemonade");

        await till.Order.PrintPreCheckCommand.ExecuteAsync(null);
        // Printing the guest check has already booked an order on the server before anything is
        // sent.
        var booked = Assert.Single(await ServerOrders(till));
        // The take blocks for up to Wait until the sink has received a ticket.
        Assert.True(printer.Jobs.TryTake(out var ticket, Wait));
        await till.Order.ApplyOrderCommand.ExecuteAsync(null);

        Assert.Null(till.Order.SubmitError);
        Assert.Contains("Lemonade", EscPosSink.TextOf(ticket));
        var sent = Assert.Single(await ServerOrders(till));
        // The id matches the booked order, so sending took over that order instead of creating a
        // second one.
        Assert.Equal((booked.Id, OrderStatus.Submitted), (sent.Id, sent.Status));
    }

    [Fact]
    public async Task The_next_course_of_a_sent_check_prints_its_course_ticket_at_the_venue_agent()
    {
        await using var printer = new EscPosSink(9100);
        await using var till = await Till.StartAsync("order.courses.enabled");
        Pick(till, "Mains", "Pierogi");
        // The separator puts Cheesecake in course 2 and leaves Pierogi in course 1.
        till.Order.AddCourseSeparatorCommand.Execute(null);
        Pick(till, "Desserts", "Cheesecake");
        await till.Order.ApplyOrderCommand.ExecuteAsync(null);
        var active = till.Get<OrdersActiveViewModel>();
        await active.LoadDataAsync();

        var outcome = await active.StartNextCourseAsync(Assert.Single(await ServerOrders(till)).Id);
        // This device serves the venue's print queue (the seed's agent key), as the app's print agent host runs it.
        till.Get<IPrintAgentRoleSettingsStore>().Save(new PrintAgentRoleSettings(true, "demo-agent-key", DeviceName: "Kitchen PC"));
        // ActivatorUtilities fills the worker's other dependencies from the container, with the
        // PrinterFactory passed in explicitly.
        var agent = ActivatorUtilities.CreateInstance<PrintJobPollerWorker>(till.Get<IServiceProvider>(), new PrinterFactory(till.Get<ILoggerFactory>()));
        await agent.StartAsync(CancellationToken.None);
        var tickets = new List<string>();
        while (tickets.Count < 2 && printer.Jobs.TryTake(out var job, Wait)) tickets.Add(EscPosSink.TextOf(job));
        await agent.StopAsync(CancellationToken.None);

        Assert.Equal((true, 2), (outcome!.Result.IsSuccess, outcome.StartedCourse));
        Assert.Equal(2, tickets.Count);
        // The first ticket comes from sending the check; only the second carries the course 2
        // header and course 2's dish alone.
        Assert.DoesNotContain("COURSE 2 START", tickets[0]);
        Assert.Contains("COURSE 2 START", tickets[1]);
        Assert.Contains("1x Cheesecake", tickets[1]);
        Assert.DoesNotContain("Pierogi", tickets[1]);
    }

    [Fact]
    public async Task Every_bill_of_a_saved_draft_stays_saved_after_an_edit_with_multi_check_off()
    {
        await using var till = await Till.StartAsync("order.multicheck.enabled");
        Pick(till, "Mains", "Pierogi");
        till.Order.AddTabCommand.Execute(null);
        Pick(till, "Drinks", "Lemonade");
        // Multi-check is switched off after the draft already holds two bills.
        till.Get<ModuleService>().SetOrderMultiCheckEnabled(false);
        var reopened = till.Get<OrderEntryViewModel>();
        // The screen is initialized again with the setting off, as when it is reopened, and must
        // restore the saved draft.
        await reopened.InitializeAsync();

        reopened.Sections.Single(s => s.Name == "Drinks").SelectCommand.Execute(null);
        reopened.Items.Single(r => r.Item.Name == "Lemonade").AddCommand.Execute(null);
        var drafts = till.Get<IOrderDraftStore>();
        var owner = till.Get<IProfileService>().CurrentUser!.Id;
        // The predicate blocks on LoadAsync through Result. It waits until the saved quantities
        // total 3: Pierogi 1 plus Lemonade 2 across both bills.
        await Till.UntilAsync(() => drafts.LoadAsync(owner).Result?.Checks.Sum(c => c.Lines.Sum(l => l.Quantity)) == 3);

        var lines = (await drafts.LoadAsync(owner))!.Checks.SelectMany(c => c.Lines).ToList();
        // Lines are grouped by name and summed, so the assertion holds whichever bill each line
        // sits in.
        Assert.Equal([("Lemonade", 2), ("Pierogi", 1)], lines.GroupBy(l => l.Name).Select(g => (g.Key, g.Sum(l => l.Quantity))).Order());
    }

    [Fact]
    public async Task A_dish_taken_beyond_its_ingredients_stock_warns_of_the_shortfall()
    {
        await using var till = await Till.StartAsync();
        var piece = Guid.Parse("00000000-0000-4000-8000-000000000021");
        var dough = (await till.Get<ProductService>().CreateAsync(new CreateProductRequest("Dough", piece))).Data!;
        // Three pieces of dough are received into stock.
        await till.Get<StockService>().ReceiveAsync(new ReceiveStockRequest(dough.Id, 3, piece, 1m));
        // The recipe uses 2 pieces of dough per dish for the item this id names.
        await till.Get<RecipeService>().UpsertAsync(new UpsertRecipeRequest(RecipeTargetType.OfferItem, Guid.Parse("00000000-0000-4000-8000-000000000052"),
            [new RecipeLineRequest(dough.Id, 2, piece)]));
        var toasts = till.Get<IToastService>();

        Pick(till, "Mains", "Pierogi");
        // A second Pierogi brings the need to 2 × 2 = 4 pieces against 3 in stock, a shortfall of
        // 1.
        till.Order.Items.Single(r => r.Item.Name == "Pierogi").AddCommand.Execute(null);
        await Till.UntilAsync(() => toasts.Toasts.Count > 0);

        var warning = Assert.Single(toasts.Toasts);
        Assert.Equal(ToastType.Warning, warning.Type);
        // Only the end of the message is checked, where the product and its shortfall appear.
        Assert.EndsWith("Dough (−1 pcs)", warning.Message);
    }
}
