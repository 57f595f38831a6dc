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
using DraneTro.Tests.OrderEntry;
using DraneTro.Tests.Server;
using Microsoft.Extensions.Logging.Abstractions;
using Counter = DraneTro.Tests.OrderEntry.Till;

namespace DraneTro.Tests.Core;

/// <summary>
/// Paying a check in full from the active orders, as the payment sheet does: OrdersActiveViewModel against the
/// server stand-in, with this till printing its own fiscal receipt into the device's fiscal journal. Coupons at
/// payment, and the refund of a paid check.
/// </summary>
public class PaymentTests : IDisposable
{
    /// <summary>
    /// The fiscal journal's folder, unique to each test instance and deleted in Dispose.
    /// </summary>
    readonly string _folder = Directory.CreateTempSubdirectory("payment-journal-").FullName;

    /// <summary>The device's cache store, in memory.</summary>
    sealed class Store : ILocalCacheStore
    {
        /// <summary>
        /// Removing a missing key does nothing, as with Dictionary.Remove.
        /// </summary>
        readonly Dictionary<string, string> _values = [];
        public ValueTask<string?> GetAsync(string key) => ValueTask.FromResult(_values.GetValueOrDefault(key));
        public ValueTask SetAsync(string key, string value) { _values[key] = value; return ValueTask.CompletedTask; }
        public ValueTask RemoveAsync(string key) { _values.Remove(key); return ValueTask.CompletedTask; }
    }

    /// <summary>A till whose fiscal printer prints every receipt it is asked for, and counts them.</summary>
    sealed class Till(IFiscalJournal journal) : ILocalPrintService
    {
        /// <summary>
        /// Counts fiscal receipt requests. The count also numbers them, so the first receipt is
        /// FN-1.
        /// </summary>
        public int Asked;
        public IFiscalJournal Journal => journal;
        /// <summary>
        /// Only fiscal receipts are handled here; kitchen tickets report NothingPrinted and
        /// pre-checks return false.
        /// </summary>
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
        // The profile carries the signed-in user and slug, which the modules and online-ordering
        // access read.
        var profile = new ProfileService(device.Tokens);
        profile.SetUser(signIn.Data!.User, SignedInDevice.Slug);
        var modules = new ModuleService(new NullModuleSettingsCache(), profile);
        var store = new Store();
        // The journal writes into this test's folder.
        var till = new Till(new SqliteFiscalJournal(NullLogger<SqliteFiscalJournal>.Instance, _folder));
        var orders = device.Api<OrderService>();
        var active = new OrdersActiveViewModel(orders, device.Api<ReceiptService>(),
            new TmsLayoutCache(device.Api<TmsService>(), profile, store), new DiscountCardCache(device.Api<DiscountCardService>(), profile, store),
            device.Api<UserService>(), device.Api<OrganizationService>(), modules, profile, device.Api<VoucherService>(),
            till, new OnlineOrderingAccess(profile, modules));
        // A draft dine-in check for table T2 with one 12.00 Soup; it is not submitted here.
        var draft = await orders.CreateAsync(new CreateOrderRequest(OrderType.DineIn, null, "T2", null, null, null, null,
            [new CreateOrderItemRequest(Guid.NewGuid(), "Soup", 12m, 1, "Kitchen", [])]));
        var orderId = draft.Data!.Id;

        // PayAsync takes no order id, so PreparePayAsync must first pick the order it pays.
        await active.PreparePayAsync(orderId);
        var paid = await active.PayAsync(PaymentMethod.Cash, null, [], null);

        Assert.Equal((orderId, (string?)null), (paid.OrderId, paid.Error));
        var onServer = (await orders.GetByIdAsync(orderId)).Data!;
        // Submitted shows that paying also submitted the draft.
        Assert.Equal((PaymentStatus.Paid, PaymentMethod.Cash, OrderStatus.Submitted), (onServer.PaymentStatus, onServer.PaymentMethod, onServer.Status));
        Assert.Equal(("FN-1", true), (onServer.FiscalNumber, onServer.IsFiscalPrinted));
        // There was exactly one print request, and its number FN-1 reached the server.
        Assert.Equal(1, till.Asked);
        // Reported once the payment was confirmed, so the journal holds no open attempt for the order.
        Assert.Null(await till.Journal.GetOpenAsync(orderId));
    }

    [Fact]
    public async Task A_coupon_code_at_payment_lowers_the_amount_due_and_an_expired_one_is_refused()
    {
        await using var counter = await Counter.StartAsync();
        OrderEntryTests.Pick(counter, "Mains", "Pierogi");
        // Pick adds Pierogi, a 28.00 item as the total below shows; Discount holds the coupon
        // entry state.
        var payment = counter.Order.Discount;

        payment.CouponInput = "summer25";
        await counter.Order.ApplyCouponCommand.ExecuteAsync(null);
        var refused = payment.CouponErrorKey;
        // summer25 was refused and its error key kept. welcome10 is then accepted and stored
        // upper-cased.
        payment.CouponInput = "welcome10";
        await counter.Order.ApplyCouponCommand.ExecuteAsync(null);

        Assert.Equal("orders.pay.coupon.expired", refused);
        Assert.Equal(["WELCOME10"], payment.SelectedCouponCodes);
        // 2.80 off 28.00 is 10 %, leaving 25.20.
        Assert.Equal(28m - 2.8m, counter.Order.DiscountedTotal);
    }

    [Fact]
    public async Task A_check_paid_by_card_with_a_coupon_applied_ends_paid_for_the_lowered_amount()
    {
        await using var counter = await Counter.StartAsync();
        var orders = counter.Get<OrderService>();
        var check = (await orders.CreateAsync(new CreateOrderRequest(OrderType.DineIn, null, "T3", null, null, null, null,
            [new CreateOrderItemRequest(Guid.NewGuid(), "Pierogi", 28m, 1, "Kitchen", [])]))).Data!;
        var coupon = (await counter.Get<VoucherService>().GetByCodeAsync("welcome10")).Data!;
        var active = counter.Get<OrdersActiveViewModel>();
        // The view model loads its data before the check is prepared for payment.
        await active.LoadDataAsync();
        await active.PreparePayAsync(check.Id);

        // The voucher goes in as a coupon on a card payment.
        var paid = await active.PayAsync(PaymentMethod.CreditCard, null, [coupon], null);

        var settled = (await orders.GetByIdAsync(check.Id)).Data!;
        var receipt = Assert.Single(settled.Receipts);
        Assert.Equal((check.Id, (string?)null), (paid.OrderId, paid.Error));
        Assert.Equal((PaymentStatus.Paid, PaymentMethod.CreditCard, 25.2m), (settled.PaymentStatus, settled.PaymentMethod, settled.Total));
        // The receipt ties the voucher code and its 2.80 to the lowered 25.20, and its id is the
        // one PayAsync returned.
        Assert.Equal((paid.ReceiptId, "WELCOME10", 2.8m, 25.2m, PaymentStatus.Paid), (receipt.Id, receipt.VoucherCode, receipt.VoucherDiscountAmount, receipt.Total, receipt.PaymentStatus));
    }

    [Fact]
    public async Task A_paid_check_refunded_for_the_line_the_kitchen_rejected_shows_in_the_returns_register()
    {
        await using var counter = await Counter.StartAsync();
        var orders = counter.Get<OrderService>();
        // Two lines: 28.00 Pierogi for the Kitchen and 12.00 Lemonade for the Bar. The check is
        // submitted and paid in cash, with its fiscal number given directly.
        var check = (await orders.CreateAsync(new CreateOrderRequest(OrderType.DineIn, null, "T4", null, null, null, null,
            [new CreateOrderItemRequest(Guid.NewGuid(), "Pierogi", 28m, 1, "Kitchen", []), new CreateOrderItemRequest(Guid.NewGuid(), "Lemonade", 12m, 1, "Bar", [])]))).Data!;
        await orders.SubmitAsync(check.Id);
        await orders.ProcessPaymentAsync(check.Id, new ProcessPaymentRequest(PaymentMethod.Cash, FiscalNumber: "FN-9"));
        var lemonade = check.Items.Single(i => i.Name == "Lemonade");
        // The lemonade is rejected after payment, with a reason.
        await orders.SetItemStatusAsync(check.Id, lemonade.Id, OrderItemStatus.Rejected, "No lemons");
        var active = counter.Get<OrdersActiveViewModel>();
        await active.LoadDataAsync();

        // The refund covers only the rejected line: 12.00, typed Refund and pointing back at the
        // check.
        var refund = await active.CreateRefundOrderAsync(check.Id);
        var closed = await active.CloseRefundOrderAsync(refund.Data!.Id);
        var history = counter.Get<OrdersHistoryViewModel>();
        // History loads after the refund is closed, so it sees the return.
        await history.InitializeAsync();

        Assert.Equal((OrderType.Refund, check.Id, 12m), (refund.Data.Type, refund.Data.OriginalOrderId, refund.Data.Total));
        Assert.Equal(OrderStatus.Completed, closed!.Data!.Status);
        Assert.True(history.OrderHasReturns(check));
        Assert.Equal(12m, history.ReturnedValue(check));
        // One lemonade was returned and no pierogi.
        Assert.Equal((1, 0), (history.ReturnedQty(lemonade.Id), history.ReturnedQty(check.Items.Single(i => i.Name == "Pierogi").Id)));
    }

    public void Dispose() => Directory.Delete(_folder, true);
}
