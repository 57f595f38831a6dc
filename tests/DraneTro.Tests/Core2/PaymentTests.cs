using DraneTro.Api.Services;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Order;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.OnlineOrdering;
using DraneTro.Core.Services.Printing;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.Services.Sync;
using DraneTro.Core.ViewModels;
using DraneTro.Mobile.Infrastructure.Services.Printing;
using DraneTro.Tests.Server;
using Microsoft.Extensions.Logging.Abstractions;

namespace DraneTro.Tests.Core2;

/// <summary>
/// Paying a check in full from the active orders, as the payment sheet does: OrdersActiveViewModel against the
/// server stand-in, with this till printing its own fiscal receipt into the device's fiscal journal.
/// </summary>
public class PaymentTests : IDisposable
{
    readonly string _folder = Directory.CreateTempSubdirectory("payment-journal-").FullName;

    /// <summary>The device's cache store, in memory.</summary>
    sealed class Store : ILocalCacheStore
    {
        readonly Dictionary<string, string> _values = [];
        public ValueTask<string?> GetAsync(string key) => ValueTask.FromResult(_values.GetValueOrDefault(key));
        public ValueTask SetAsync(string key, string value) { _values[key] = value; return ValueTask.CompletedTask; }
        public ValueTask RemoveAsync(string key) { _values.Remove(key); return ValueTask.CompletedTask; }
    }

    /// <summary>A till whose fiscal printer prints every receipt it is asked for, and counts them.</summary>
    sealed class Till(IFiscalJournal journal) : ILocalPrintService
    {
        public int Asked;
        public IFiscalJournal Journal => journal;
        public bool HandlesKitchenTickets => false;
        public bool HandlesPreChecks => false;
        public bool HandlesFiscalReceipts => true;
        public Task<LocalPrintOutcome> PrintKitchenTicketsAsync(LocalKitchenTicket ticket, CancellationToken ct = default)
            => Task.FromResult(LocalPrintOutcome.NothingPrinted);
        public Task<bool> PrintPreCheckAsync(LocalPreCheck preCheck, CancellationToken ct = default) => Task.FromResult(false);
        public Task<LocalFiscalOutcome> PrintFiscalReceiptAsync(LocalFiscalReceipt receipt, CancellationToken ct = default)
            => Task.FromResult(new LocalFiscalOutcome(true, $"FN-{++Asked}", null));
    }

    [Fact]
    public async Task Paying_in_full_submits_the_draft_prints_the_fiscal_receipt_once_and_sends_its_number_with_the_payment()
    {
        var device = await SignedInDevice.StartAsync();
        await using var _ = device;
        var signIn = await device.Api<AuthService>().PinLoginAsync(new PinLoginRequest(SignedInDevice.Slug, "2", "2222"));
        device.Keep(signIn.Data!);
        var profile = new ProfileService(device.Tokens);
        profile.SetUser(signIn.Data!.User, SignedInDevice.Slug);
        var modules = new ModuleService(new NullModuleSettingsCache(), profile);
        var store = new Store();
        var till = new Till(new SqliteFiscalJournal(NullLogger<SqliteFiscalJournal>.Instance, _folder));
        var orders = device.Api<OrderService>();
        var active = new OrdersActiveViewModel(orders, device.Api<ReceiptService>(),
            new TmsLayoutCache(device.Api<TmsService>(), profile, store), new DiscountCardCache(device.Api<DiscountCardService>(), profile, store),
            device.Api<UserService>(), device.Api<OrganizationService>(), modules, profile, device.Api<VoucherService>(),
            till, new OnlineOrderingAccess(profile, modules));
        var draft = await orders.CreateAsync(new CreateOrderRequest(OrderType.DineIn, null, "T2", null, null, null, null,
            [new CreateOrderItemRequest(Guid.NewGuid(), "Soup", 12m, 1, "Kitchen", [])]));
        var orderId = draft.Data!.Id;

        await active.PreparePayAsync(orderId);
        var paid = await active.PayAsync(PaymentMethod.Cash, null, [], null);

        Assert.Equal((orderId, (string?)null), (paid.OrderId, paid.Error));
        var onServer = (await orders.GetByIdAsync(orderId)).Data!;
        Assert.Equal((PaymentStatus.Paid, PaymentMethod.Cash, OrderStatus.Submitted), (onServer.PaymentStatus, onServer.PaymentMethod, onServer.Status));
        Assert.Equal(("FN-1", true), (onServer.FiscalNumber, onServer.IsFiscalPrinted));
        Assert.Equal(1, till.Asked);
        // Reported once the payment was confirmed, so the journal holds no open attempt for the order.
        Assert.Null(await till.Journal.GetOpenAsync(orderId));
    }

    public void Dispose() => Directory.Delete(_folder, true);
}
