/*
 * Tests PrecheckOrderBook, which ties a local check id to the server order its pre-check goes out
 * on. OrderToSendAsync creates a draft on the first call and returns it unchanged while the
 * request stays the same. It revises the draft when items change and replaces it when the order
 * type changes. After SentToKitchen, the same request comes back as already sent and a changed one
 * is refused. DiscardAsync deletes the draft from the server.
 */
using DraneTro.Api.Services;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Order;
using DraneTro.Core.Ordering;
using DraneTro.Tests.Server;

namespace DraneTro.Tests.Core;

/// <summary>
/// The orders a check's pre-check goes out on, kept by PrecheckOrderBook against the server stand-in through the
/// app's OrderService.
/// </summary>
public class PrecheckOrderBookTests
{
    /// <summary>
    /// Builds a check for table T4 with one 12.00 Kitchen line per dish; each call gives its lines
    /// new ids.
    /// </summary>
    static CreateOrderRequest Check(OrderType type, params string[] dishes)
        => new(type, null, "T4", null, null, null, null,
            [.. dishes.Select(d => new CreateOrderItemRequest(Guid.NewGuid(), d, 12m, 1, "Kitchen", []))]);

    static async Task<(SignedInDevice Device, OrderService Orders)> SignInAsync()
    {
        var device = await SignedInDevice.StartAsync();
        var signIn = await device.Api<AuthService>().PinLoginAsync(new PinLoginRequest(SignedInDevice.Slug, "2", "2222"));
        device.Keep(signIn.Data!);
        return (device, device.Api<OrderService>());
    }

    [Fact]
    public async Task A_draft_is_created_once_reused_while_unchanged_and_revised_in_place_when_edited()
    {
        var (device, orders) = await SignInAsync();
        await using var _ = device;
        var book = new PrecheckOrderBook(orders);
        var check = Guid.NewGuid();
        var soup = Check(OrderType.DineIn, "Soup");

        var first = await book.OrderToSendAsync(check, soup, "");
        var again = await book.OrderToSendAsync(check, soup, "");
        // The same check and type, with Bread appended to Soup's lines.
        var edited = await book.OrderToSendAsync(check, soup with { Items = [.. soup.Items, .. Check(OrderType.DineIn, "Bread").Items] }, "");

        Assert.NotNull(first.Created);
        // Created is set only by the call that made the order.
        Assert.Equal((first.OrderId, false, (OrderDto?)null), (again.OrderId, again.AlreadySent, again.Created));
        Assert.Equal(first.OrderId, edited.OrderId);
        var onServer = await orders.GetByIdAsync(first.OrderId!.Value);
        // The server order was revised in place and holds both lines in order.
        Assert.Equal(["Soup", "Bread"], onServer.Data!.Items.Select(i => i.Name));
    }

    [Fact]
    public async Task Another_order_type_replaces_the_draft_and_discarding_deletes_it()
    {
        var (device, orders) = await SignInAsync();
        await using var _ = device;
        var book = new PrecheckOrderBook(orders);
        var check = Guid.NewGuid();

        var dineIn = await book.OrderToSendAsync(check, Check(OrderType.DineIn, "Soup"), "");
        var takeOut = await book.OrderToSendAsync(check, Check(OrderType.TakeOut, "Soup"), "");

        // The order type changed, so a new order was made and the dine-in one deleted.
        Assert.NotEqual(dineIn.OrderId, takeOut.OrderId);
        Assert.False((await orders.GetByIdAsync(dineIn.OrderId!.Value)).IsSuccess);
        Assert.Equal(CheckDiscardKind.Done, (await book.DiscardAsync(check)).Kind);
        Assert.False((await orders.GetByIdAsync(takeOut.OrderId!.Value)).IsSuccess);
        Assert.Null(book.DraftOf(check));
    }

    [Fact]
    public async Task A_sent_check_is_reused_as_sent_but_refused_once_it_was_edited()
    {
        var (device, orders) = await SignInAsync();
        await using var _ = device;
        var book = new PrecheckOrderBook(orders);
        var check = Guid.NewGuid();
        var soup = Check(OrderType.DineIn, "Soup");
        var draft = await book.OrderToSendAsync(check, soup, "");
        // Marks the draft as sent, together with the request it was sent for.
        book.SentToKitchen(check, draft.OrderId!.Value, soup, "");

        var unchanged = await book.OrderToSendAsync(check, soup, "");
        var edited = await book.OrderToSendAsync(check, Check(OrderType.DineIn, "Steak"), "");

        Assert.Equal((draft.OrderId, true), (unchanged.OrderId, unchanged.AlreadySent));
        // Different dishes after sending: the book refuses with CheckChanged and drops its draft.
        Assert.True(edited.IsRefused);
        Assert.Equal(CheckOrderProblem.CheckChanged, edited.Problem);
        Assert.Null(book.DraftOf(check));
    }
}
