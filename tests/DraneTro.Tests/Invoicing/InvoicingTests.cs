using System.Text;
using System.Text.Json;
using System.Xml.Linq;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Billing;
using DraneTro.Contracts.Inventory;
using DraneTro.Contracts.Order;
using DraneTro.Contracts.Printer;
using DraneTro.Core.ViewModels.Invoicing;
using DraneTro.Tests.Inventory;

namespace DraneTro.Tests.Invoicing;

/// <summary>Invoicing: each screen's view model built from Core's container, run against the server stand-in (a Polish venue, KSeF test environment).</summary>
public class InvoicingTests
{
    static readonly Guid Burger = Guid.Parse("00000000-0000-4000-8000-000000000051");
    static readonly Guid Vat8 = Guid.Parse("00000000-0000-4000-8000-000000000011");
    static readonly Guid Vat23 = Guid.Parse("00000000-0000-4000-8000-000000000012");
    static readonly Guid Piece = Guid.Parse("00000000-0000-4000-8000-000000000021");
    static readonly string Year = DateTime.UtcNow.ToString("yyyy");

    /// <summary>Number series for invoices and corrections, and a KSeF token, in the test environment.</summary>
    static async Task<BackOffice> ReadyAsync()
    {
        var office = await BackOffice.StartAsync();
        var invoices = office.Get<SalesInvoiceService>();
        // Both formats carry {seq}. The settings test shows that a format without it is refused.
        await invoices.SetSeriesAsync(new SetNumberSeriesRequest(InvoiceEnvironment.Test, SalesDocumentKind.Invoice, "FV/{seq}/{yyyy}", NumberResetPolicy.Yearly));
        await invoices.SetSeriesAsync(new SetNumberSeriesRequest(InvoiceEnvironment.Test, SalesDocumentKind.Correction, "KOR/{seq}/{yyyy}", NumberResetPolicy.Yearly));
        // Without this token, issuing holds the KSeF submission. The credential-missing test shows
        // this by deleting it again.
        await invoices.SaveCredentialAsync(new SaveKsefCredentialRequest(InvoiceEnvironment.Test, "test-token-0001"));
        return office;
    }

    /// <summary>Two burgers, paid in cash.</summary>
    static async Task<OrderDto> PaidOrderAsync(BackOffice office)
    {
        var orders = office.Get<OrderService>();
        // Two burgers at 32 give the 64 gross that later tests expect as both the order total and
        // the invoice total.
        var order = (await orders.CreateAsync(new CreateOrderRequest(OrderType.DineIn, null, null, null, null, null, null,
            [new CreateOrderItemRequest(Burger, "Burger", 32m, 2, "Kitchen", [], TaxId: Vat8)]))).Data!;
        // The payment matters: a paid order is what the invoiceable list and the invoicing calls
        // work from.
        return (await orders.ProcessPaymentAsync(order.Id, new ProcessPaymentRequest(PaymentMethod.Cash))).Data!;
    }

    /// <summary>
    /// Types the same buyer name and tax id that InvoiceAsync sends, so both routes to an invoice
    /// produce the same buyer.
    /// </summary>
    static void FillBuyer(IssueInvoiceViewModel buyer)
    {
        buyer.Name = "Firma Testowa sp. z o.o.";
        buyer.TaxId = "5250000009";
        buyer.Address = "ul. Prosta 2, 00-850 Warszawa";
    }

    /// <summary>
    /// Issues from the single order as a business buyer in PL. A new Guid is passed on each call.
    /// </summary>
    static async Task<SalesDocumentDto> InvoiceAsync(BackOffice office, OrderDto order) =>
        (await office.Get<SalesInvoiceService>().IssueFromOrdersAsync(new IssueInvoiceFromOrdersRequest([order.Id],
            new InvoiceBuyerDto(InvoiceBuyerKind.Business, "Firma Testowa sp. z o.o.", "5250000009", "PL", null, "PL", null, null), Guid.NewGuid()))).Data!;

    [Fact]
    public async Task Invoicing_settings_keep_a_series_and_a_token_and_refuse_a_format_without_a_sequence()
    {
        await using var office = await BackOffice.StartAsync();
        var settings = office.Create<InvoicingSettingsViewModel>();
        await settings.LoadAsync();
        settings.TokenInput = "test-token-0001";

        // The invoice series is saved with the format LoadAsync put in it, which the reopened
        // screen reports as DefaultInvoiceFormat.
        var invoiceSeries = await settings.SaveSeriesAsync(settings.InvoiceSeries);
        // This format has no {seq}, so the next save returns false, while the invoice series and
        // token saves return true.
        settings.CorrectionSeries.Format = "KOR/{yyyy}";
        var correctionSeries = await settings.SaveSeriesAsync(settings.CorrectionSeries);
        var token = await settings.SaveTokenAsync();
        var reopened = office.Create<InvoicingSettingsViewModel>();
        await reopened.LoadAsync();

        Assert.Equal((true, false, true), (invoiceSeries, correctionSeries, token));
        Assert.Equal((InvoiceEnvironment.Test, InvoicingSettingsViewModel.DefaultInvoiceFormat), (reopened.Environment, reopened.InvoiceSeries.Current!.Format));
        // Current stays null for corrections, so the refused format left nothing stored.
        Assert.Null(reopened.CorrectionSeries.Current);
        // The credential comes back only as a hint made of an ellipsis and the token's last four
        // characters, not as the token itself.
        Assert.Equal("…0001", reopened.Credential!.Hint);
    }

    [Fact]
    public async Task A_paid_order_waits_for_its_invoice()
    {
        await using var office = await ReadyAsync();
        var order = await PaidOrderAsync(office);
        var invoiceable = office.Create<InvoiceableOrdersViewModel>();

        await invoiceable.LoadAsync();

        var row = Assert.Single(invoiceable.Orders);
        // 64 is the 2 × 32 order total.
        Assert.Equal((order.Id, 64m), (row.OrderId, row.Total));
    }

    [Fact]
    public async Task An_invoice_issued_from_an_order_is_accepted_and_printed()
    {
        await using var office = await ReadyAsync();
        var order = await PaidOrderAsync(office);
        var issue = office.Create<IssueInvoiceViewModel>();
        await issue.StartAsync(order.Id);
        FillBuyer(issue);

        // One call issues the invoice, submits it to KSeF and prints it. Stage Printed with no
        // PrintError means every step passed.
        var issued = await issue.IssueAndPrintAsync();

        Assert.True(issued);
        Assert.Equal((QuickInvoiceStage.Printed, null), (issue.Stage, issue.PrintError));
        Assert.Equal(($"FV/1/{Year}", 64m, KsefSubmissionState.Accepted), (issue.Issued!.Number, issue.Issued.GrossTotal, issue.Issued.Ksef!.State));
        // Tax is taken out of the gross at 8%: 64 × 8 / 108 = 4.7407, which rounds to 4.74. The
        // single rate gives a single tax total.
        Assert.Equal([(8m, 4.74m)], issue.Issued.TaxTotals.Select(t => (t.RatePercent, t.Tax)));
        Assert.Equal(issue.Issued.Number, issue.Preview!.Number);
        // A fresh list after issuing no longer shows the invoiced order.
        var invoiceable = office.Create<InvoiceableOrdersViewModel>();
        await invoiceable.LoadAsync();
        Assert.Empty(invoiceable.Orders);
    }

    [Fact]
    public async Task A_vies_answer_arriving_after_the_form_restarts_leaves_the_new_buyer_blank()
    {
        await using var office = await ReadyAsync();
        var order = await PaidOrderAsync(office);
        var issue = office.Create<IssueInvoiceViewModel>();
        await issue.StartAsync(order.Id);
        (issue.TaxIdCountry, issue.TaxId) = ("DE", "100000007");

        // The VIES check is started but not awaited. The form is then restarted for the same
        // order, and the check is awaited only afterwards, so its answer arrives late. The
        // assertion requires that late answer to leave the restarted form's name, address and Vies
        // empty.
        var check = issue.CheckViesAsync();
        await issue.StartAsync(order.Id);
        await check;

        Assert.Equal((string.Empty, string.Empty, null), (issue.Name, issue.Address, issue.Vies));
    }

    [Fact]
    public async Task Without_a_ksef_credential_the_invoice_is_held_and_not_printed()
    {
        await using var office = await ReadyAsync();
        // Removes the token saved by ReadyAsync. The submission is held with CredentialMissing,
        // the stage becomes Problem, and no Preview is made, so nothing is printed.
        await office.Get<SalesInvoiceService>().DeleteCredentialAsync(InvoiceEnvironment.Test);
        var issue = office.Create<IssueInvoiceViewModel>();
        await issue.StartAsync((await PaidOrderAsync(office)).Id);
        FillBuyer(issue);

        await issue.IssueAndPrintAsync();

        Assert.Equal(QuickInvoiceStage.Problem, issue.Stage);
        Assert.Equal(KsefHoldReason.CredentialMissing, issue.Issued!.Ksef!.HoldReason);
        Assert.Null(issue.Preview);
    }

    [Fact]
    public async Task An_order_on_an_invoice_already_gets_no_second_one()
    {
        await using var office = await ReadyAsync();
        var order = await PaidOrderAsync(office);
        // The first invoice is issued through the service. The screen started afterwards must find
        // it as ExistingInvoice and keep CanSubmit false, even with the buyer filled in.
        var first = await InvoiceAsync(office, order);
        var issue = office.Create<IssueInvoiceViewModel>();

        await issue.StartAsync(order.Id);
        FillBuyer(issue);

        Assert.Equal(first.Id, issue.ExistingInvoice!.Id);
        Assert.False(issue.CanSubmit);
    }

    [Fact]
    public async Task The_invoice_list_shows_an_issued_invoice_and_sends_its_printout_to_the_printer()
    {
        await using var office = await ReadyAsync();
        var invoice = await InvoiceAsync(office, await PaidOrderAsync(office));
        var invoices = office.Create<InvoicesViewModel>();
        await invoices.LoadAsync();

        // PrintAsync returns the print job. Its Payload is JSON whose invoice object carries the
        // invoice number.
        var job = await invoices.PrintAsync(invoices.Items.Single());

        Assert.Equal((invoice.Number, "Firma Testowa sp. z o.o.", 64m), (invoices.Items[0].Number, invoices.Items[0].BuyerName, invoices.Items[0].GrossTotal));
        Assert.Equal(PrintJobType.InvoicePrintout, job!.Data!.Type);
        var printout = JsonDocument.Parse(job.Data.Payload!).RootElement.GetProperty("invoice");
        Assert.Equal(invoice.Number, printout.GetProperty("number").GetString());
    }

    [Fact]
    public async Task A_correction_takes_back_one_of_two_burgers()
    {
        await using var office = await ReadyAsync();
        var invoice = await InvoiceAsync(office, await PaidOrderAsync(office));
        var detail = office.Create<InvoiceDetailViewModel>();
        await detail.LoadAsync(invoice.Id);
        // The form is reset before editing, then switched from full reversal to a per-line change.
        // The single line goes from 2 to 1, and LineChanged is called after the edit.
        detail.ResetCorrectionForm();
        detail.FullReversal = false;
        detail.Lines.Single().NewQuantity = 1;
        detail.LineChanged();
        detail.Reason = "One burger returned";

        var correction = await detail.SubmitCorrectionAsync();
        Assert.Null(detail.SubmitError);
        // Reloading the detail lists the new correction under Corrections.
        await detail.LoadAsync(invoice.Id);

        // Taking back one burger at 32 gives a gross of -32. CorrectsDocumentId points at the
        // original invoice.
        Assert.Equal(($"KOR/1/{Year}", -32m, invoice.Id), (correction!.Data!.Number, correction.Data.GrossTotal, correction.Data.CorrectsDocumentId));
        Assert.Equal(correction.Data.Id, Assert.Single(detail.Corrections).Id);
        // After a reset, the line's CurrentQuantity is 1: the 2 invoiced less the 1 corrected.
        detail.ResetCorrectionForm();
        Assert.Equal(1m, detail.Lines.Single().CurrentQuantity);
    }

    [Fact]
    public async Task A_standalone_invoice_adds_tax_on_net_prices()
    {
        await using var office = await ReadyAsync();
        // The issue view model handed in becomes the standalone screen's Buyer, which FillBuyer
        // then fills.
        var standalone = office.Create<StandaloneInvoiceViewModel>(office.Create<IssueInvoiceViewModel>());
        await standalone.LoadAsync();
        FillBuyer(standalone.Buyer);
        // With net prices, 2 × 50 = 100 net, 23% adds 23, and the gross is 123.
        standalone.PricesIncludeTax = false;
        var line = standalone.AddService();
        (line.Description, line.Quantity, line.UnitPrice, line.TaxId) = ("Catering", 2, 50m, Vat23);

        var issued = await standalone.SubmitAsync();

        Assert.Null(standalone.SubmitError);
        Assert.Equal(($"FV/1/{Year}", 100m, 23m, 123m), (issued!.Data!.Number, issued.Data.NetTotal, issued.Data.TaxTotal, issued.Data.GrossTotal));
        Assert.Equal(SalesLineSource.Service, issued.Data.Lines.Single().Source);
    }

    [Fact]
    public async Task An_issued_invoice_downloads_as_a_pdf_as_xml_naming_its_number_and_with_its_ksef_receipt()
    {
        await using var office = await ReadyAsync();
        var invoice = await InvoiceAsync(office, await PaidOrderAsync(office));
        var detail = office.Create<InvoiceDetailViewModel>();
        await detail.LoadAsync(invoice.Id);

        var pdf = await detail.DownloadPdfAsync();
        // Each download returns raw bytes. The XML and the receipt are decoded as UTF-8 before
        // parsing.
        var xml = XDocument.Parse(Encoding.UTF8.GetString((await detail.DownloadXmlAsync())!));
        var upo = XDocument.Parse(Encoding.UTF8.GetString((await detail.DownloadUpoAsync())!));

        // A PDF file starts with the bytes "%PDF".
        Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf![..4]));
        Assert.Equal(invoice.Number, xml.Root!.Element("number")!.Value);
        Assert.Equal(invoice.Ksef!.KsefNumber, upo.Root!.Element("ksefNumber")!.Value);
    }

    [Fact]
    public async Task A_buyers_nip_in_the_register_fills_the_buyer_and_one_not_in_it_is_reported_not_found()
    {
        await using var office = await ReadyAsync();
        var order = await PaidOrderAsync(office);
        var issue = office.Create<IssueInvoiceViewModel>();

        // A NIP found in the register fills name, address and email, records VatRegister as the
        // source and moves to Confirm. The second NIP, on the same view model, is not found: Name
        // is cleared, the stage falls back to Form and LookupMessage says why.
        await issue.StartQuickAsync(order.Id, "6760000121");
        var found = (issue.Name, issue.Address, issue.Email, issue.FoundIn, issue.Stage);
        await issue.StartQuickAsync(order.Id, "5250001233");

        Assert.Equal(("Piekarnia Pod Lipą sp. z o.o.", "ul. Lipowa 7, 31-042 Kraków", "faktury@podlipa.example", TaxpayerLookupSource.VatRegister, QuickInvoiceStage.Confirm), found);
        Assert.Equal(("", QuickInvoiceStage.Form), (issue.Name, issue.Stage));
        Assert.Equal("NIP 5250001233 is not in the VAT register.", issue.LookupMessage);
    }

    [Fact]
    public async Task The_purchase_register_brings_in_the_ksef_inbox_once_and_an_invoice_opens()
    {
        await using var office = await ReadyAsync();
        var register = office.Create<PurchaseInvoicesViewModel>();
        // Sets where the sync window starts.
        register.From = new DateOnly(2026, 11, 1);

        await register.SyncAsync();
        var fetched = register.LastSync!.Found;
        // A second sync over the same window finds nothing new and TotalCount stays 3, so the
        // inbox is not imported twice.
        await register.SyncAsync();
        // Opens one invoice by its number. Its detail must show net 210, gross 220.5 and two
        // lines.
        var opened = await register.OpenDetailAsync(register.Items.Single(i => i.InvoiceNumber == "FV/2026/11/041").Id);

        Assert.Equal((3, 0, 3), (fetched, register.LastSync!.Found, register.TotalCount));
        Assert.True(opened);
        Assert.Equal(("Piekarnia Pod Lipą sp. z o.o.", 210m, 220.5m, 2), (register.Detail!.Summary.SellerName, register.Detail.Summary.Net,
            register.Detail.Summary.Gross, register.Detail.Lines.Count));
    }

    /// <summary>
    /// Builds a purchase invoice with fixed amounts of 30 net, 2.4 tax and 32.4 gross. Passing
    /// corrects makes it a KOR with a reason. When before is set, it gets a "before" line of 10
    /// followed by an "after" line of the given quantity, numbered 1 and 2.
    /// </summary>
    static PurchaseInvoiceDto Purchase(string number, PurchaseInvoiceStatus status, Guid? batch, decimal quantity, bool before = false, string? corrects = null) =>
        new(new PurchaseInvoiceSummaryDto(Guid.NewGuid(), InvoiceEnvironment.Test, $"KSEF-{number}", number, DateOnly.FromDateTime(DateTime.Today), DateTime.UtcNow,
                "5250000009", "Mill & Co", 30m, 2.4m, 32.4m, "PLN", corrects is null ? "VAT" : "KOR", status, batch, true),
            null, null, null, corrects, null, corrects is null ? null : "Short delivery",
            [.. (before ? new[] { true, false } : [false]).Select((isBefore, i) => new PurchaseInvoiceLineDto(i + 1, "Flour 1kg", null, null, "pcs",
                isBefore ? 10 : quantity, 3m, 30m, 32.4m, "8", isBefore))], null);

    [Fact]
    public async Task A_purchase_invoice_is_set_aside_as_not_for_stock()
    {
        await using var office = await ReadyAsync();
        var purchase = Purchase("FV/100", PurchaseInvoiceStatus.New, null, 10);
        // The purchase is posted straight to the API, as the sync would store it, with status New
        // and no receipt batch.
        await office.Get<IApiClient>().PostAsync<PurchaseInvoiceDto>("/api/billing/purchases", purchase);
        var purchases = office.Create<PurchaseInvoicesViewModel>();
        await purchases.LoadAsync();
        Assert.Equal("FV/100", Assert.Single(purchases.Items).InvoiceNumber);

        // Setting it aside must store the NotForStock status, which is read back through the
        // service.
        var setAside = await purchases.SetAsideAsync(purchase.Summary.Id);

        Assert.True(setAside);
        var stored = await office.Get<SalesInvoiceService>().GetPurchaseAsync(purchase.Summary.Id);
        Assert.Equal(PurchaseInvoiceStatus.NotForStock, stored.Data!.Summary.Status);
    }

    [Fact]
    public async Task A_suppliers_correction_returns_the_missing_goods_from_the_delivery()
    {
        await using var office = await ReadyAsync();
        var flour = (await office.Get<ProductService>().CreateAsync(new CreateProductRequest("Flour", Piece))).Data!;
        // Ten pieces of flour at 3 are received against FV/100 and linked to the product. The
        // receipt batch id ties the purchase posted next to this delivery.
        var received = (await office.Get<InvoiceService>().ReceiveAsync(new ReceiveInvoiceRequest(null, "FV/100", null,
            [new ReceiveInvoiceLine("Flour 1kg", null, 10, Piece, null, null, 3, InvoiceLineAction.LinkToProduct, ProductId: flour.Id)]))).Data!;
        var api = office.Get<IApiClient>();
        await api.PostAsync<PurchaseInvoiceDto>("/api/billing/purchases", Purchase("FV/100", PurchaseInvoiceStatus.Received, received.ReceiptBatchId, 10));
        // The correction refers to FV/100, with a before quantity of 10 and an after quantity of
        // 8.
        var correction = Purchase("KOR/7", PurchaseInvoiceStatus.Received, null, 8, before: true, corrects: "FV/100");
        await api.PostAsync<PurchaseInvoiceDto>("/api/billing/purchases", correction);
        var book = office.Create<SupplierCorrectionViewModel>();
        await book.LoadAsync(correction.Summary.Id);

        var booked = await book.BookAsync();

        Assert.Equal(SupplierCorrectionIssue.None, book.Issue);
        Assert.True(booked);
        // The return is 10 − 8 = 2, so booking leaves 10 − 2 = 8 on hand.
        Assert.Equal(2m, Assert.Single(book.Rows).ReturnQuantity);
        Assert.Equal(8m, (await office.Get<StockService>().GetOnHandAsync()).Data!.Single().OnHand);
    }
}
