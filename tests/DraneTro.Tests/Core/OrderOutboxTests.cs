using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Printer;
using DraneTro.Core.Services.Offline;
using DraneTro.Mobile.Infrastructure.Services.Offline;
using DraneTro.Tests.Server;
using Microsoft.Extensions.Logging.Abstractions;

namespace DraneTro.Tests.Core;

/// <summary>Orders taken offline, kept in the outbox's SQLite file and drained to the server stand-in.</summary>
public sealed class OrderOutboxTests : IDisposable
{
    readonly string _folder = Directory.CreateTempSubdirectory("outbox").FullName;
    /// <summary>
    /// Mutable so a test can switch the signed-in cashier; Outbox passes the outbox a lambda that
    /// reads this field.
    /// </summary>
    string? _staffId = "2";

    /// <summary>
    /// A take-out order with one 12.00 Soup line for the Kitchen.
    /// </summary>
    static CreateOrderRequest Order() => new(OrderType.TakeOut, null, null, null, null, null, null,
        [new CreateOrderItemRequest(Guid.NewGuid(), "Soup", 12m, 1, "Kitchen", [])]);

    OrderOutbox Outbox(OrderService orders) =>
        new(orders, NullLogger<OrderOutbox>.Instance, _folder, () => _staffId, () => SignedInDevice.Slug);

    static async Task<SignedInDevice> SignedIn()
    {
        var device = await SignedInDevice.StartAsync();
        var signIn = await device.Api<AuthService>().PinLoginAsync(new PinLoginRequest(SignedInDevice.Slug, "2", "2222"));
        device.Keep(signIn.Data!);
        return device;
    }

    [Fact]
    public async Task A_queued_order_is_sent_once_the_server_answers_and_kept_as_synced()
    {
        await using var device = await SignedIn();
        var outbox = Outbox(device.Api<OrderService>());

        var queued = await outbox.EnqueueAsync(Order(), "T1-1", LocallyPrintedDocuments.KitchenOrder);
        await outbox.DrainAsync();

        // A sent order stays in the outbox as a Synced row holding the server's order number, and
        // no longer counts as pending.
        var row = Assert.Single(await outbox.GetAllAsync());
        var sent = await device.Api<OrderService>().GetByNumberAsync(row.ServerOrderNumber!.Value);
        Assert.True(queued.Queued);
        Assert.Equal(OutboxOrderState.Synced, row.State);
        Assert.Equal((OrderStatus.Submitted, "Soup"), (sent.Data!.Status, sent.Data.Items.Single().Name));
        Assert.Equal(0, await outbox.PendingCountAsync());
    }

    [Fact]
    public async Task An_unreachable_server_leaves_the_order_pending_without_counting_an_attempt()
    {
        await using var device = await SignedIn();
        // Port 1 on loopback is expected to refuse the connection, so the request fails before
        // reaching any server. That failure leaves AttemptCount at 0.
        var unreachable = new OrderService(new ApiClient(new HttpClient { BaseAddress = new Uri("http://127.0.0.1:1") }, device));
        var outbox = Outbox(unreachable);
        await outbox.EnqueueAsync(Order(), "T1-1", LocallyPrintedDocuments.None);

        await outbox.DrainAsync();

        var row = Assert.Single(await outbox.GetAllAsync());
        Assert.Equal((OutboxOrderState.Pending, 0), (row.State, row.AttemptCount));
    }

    [Fact]
    public async Task An_automatic_drain_leaves_another_cashiers_order_and_a_discard_removes_it()
    {
        await using var device = await SignedIn();
        var outbox = Outbox(device.Api<OrderService>());
        await outbox.EnqueueAsync(Order(), "T1-1", LocallyPrintedDocuments.None);
        // The cashier changes after enqueuing, so the automatic drain skips the order that staff
        // "2" took.
        _staffId = "1";

        await outbox.DrainAsync();
        var row = Assert.Single(await outbox.GetAllAsync());
        await outbox.DiscardAsync(row.ClientRequestId);

        Assert.Equal((OutboxOrderState.Pending, "2"), (row.State, row.TakenByStaffId));
        Assert.Empty(await outbox.GetAllAsync());
    }

    public void Dispose()
    {
        // Pooled SQLite connections can hold the database file open, which would make deleting the
        // folder fail.
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        Directory.Delete(_folder, recursive: true);
    }
}
