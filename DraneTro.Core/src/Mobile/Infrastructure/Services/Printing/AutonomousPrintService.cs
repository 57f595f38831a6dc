using Microsoft.Extensions.Logging;
using DraneTro.Contracts.Printer;
using DraneTro.Core.Services.Printing;
using DraneTro.PrintAgent.Models;
using DraneTro.PrintAgent.Printers;
using DraneTro.PrintAgent.Printers.EscPos;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// Prints on this device, to printers paired here, without the shared print agent.
/// Kitchen tickets, pre-bill checks and fiscal receipts all have a local path.
/// </summary>
/// <remarks>
/// Delivery is driver-level with one retry, and the outcome is shaped so the caller's
/// existing fallback fires: a station that could not be reached even after the retry is
/// reported as failed, and the caller then hands the ORDER to the agent.
/// </remarks>
public sealed class AutonomousPrintService : IAutonomousPrintService, ILocalPrintService
{
    private readonly IAutonomousPrintSettingsStore _settingsStore;
    private readonly IPrinterTransportFactory _transports;
    private readonly IFiscalPrinterFactory _fiscalPrinters;
    private readonly IPrintLayoutSource _layouts;
    private readonly IFiscalJournal _fiscalJournal;
    private readonly ILogger<AutonomousPrintService> _logger;

    /// <summary>
    /// One quick retry and then out.
    /// </summary>
    private const int MaxAttempts = 2;
    /// <summary>
    /// With MaxAttempts at 2, a failing station costs at most one 400 ms pause plus two print
    /// attempts.
    /// </summary>
    private static readonly TimeSpan RetryDelay = TimeSpan.FromMilliseconds(400);

    public AutonomousPrintService(
        IAutonomousPrintSettingsStore settingsStore,
        IPrinterTransportFactory transports,
        IFiscalPrinterFactory fiscalPrinters,
        IPrintLayoutSource layouts,
        IFiscalJournal fiscalJournal,
        ILogger<AutonomousPrintService> logger)
    {
        _settingsStore = settingsStore;
        _transports = transports;
        _fiscalPrinters = fiscalPrinters;
        _layouts = layouts;
        _fiscalJournal = fiscalJournal;
        _logger = logger;
    }

    /// <summary>
    /// The receipts this device has printed.
    /// </summary>
    public IFiscalJournal Journal => _fiscalJournal;

    // ── Shape decisions, for the decorator ───────────────────────────────

    public bool Handles(LocallyPrintedDocuments document) =>
        _settingsStore.Load().Handles(document);

    /// <summary>Whether THIS device prints kitchen tickets.</summary>
    public bool HandlesKitchenTickets => Handles(LocallyPrintedDocuments.KitchenOrder);

    /// <summary>Whether THIS device prints the pre-bill check.</summary>
    public bool HandlesPreChecks => Handles(LocallyPrintedDocuments.PreCheck);

    /// <summary>Whether THIS device fiscalises.</summary>
    public bool HandlesFiscalReceipts => Handles(LocallyPrintedDocuments.FiscalReceipt);

    // ── Pre-check ────────────────────────────────────────────────────────

    public async Task<bool> PrintPreCheckAsync(LocalPreCheck preCheck, CancellationToken ct = default)
    {
        var data = new PreCheckData
        {
            OrderNumber = preCheck.OrderNumber,
            TableName = preCheck.TableName,
            Subtotal = preCheck.Subtotal,
            Tax = preCheck.Tax,
            Total = preCheck.Total,
            Discount = preCheck.Discount,
            TaxLines = [.. preCheck.TaxLines.Select(t => new DraneTro.PrintAgent.Models.PreCheckTaxLine { Label = t.Label, Amount = t.Amount })],
            CreatedByName = preCheck.CreatedByName,
            BigOrderNumber = preCheck.BigOrderNumber,
            PagerNumber = preCheck.PagerNumber,
            Labels = PrintableLabels(preCheck.Labels),
            Items =
            [
                .. preCheck.Items.Select(i => new PreCheckItem
                {
                    Name = i.Name,
                    Quantity = i.Quantity,
                    UnitPrice = i.UnitPrice,
                    Total = i.Total,
                    Modifiers = [.. i.Modifiers.Select(m => new PreCheckModifier { Name = m.Name, Price = m.Price })],
                }),
            ],
        };

        var layout = await _layouts.GetAsync(ct);
        var outcome = await PrintPreCheckAsync(data, layout.Header, layout.Footer, ct);
        // Only the PreCheck flag is read, so a failure that the agent will still handle comes
        // back as false here.
        return outcome.Printed.HasFlag(LocallyPrintedDocuments.PreCheck);
    }

    /// <summary>
    /// Prints the pre-bill check on this device's default printer.
    /// </summary>
    public async Task<AutonomousPrintOutcome> PrintPreCheckAsync(
        PreCheckData preCheck,
        OrgPrintProfile orgProfile,
        PrintFooter footer,
        CancellationToken ct = default)
    {
        var settings = _settingsStore.Load();
        if (!settings.Handles(LocallyPrintedDocuments.PreCheck))
        {
            return AutonomousPrintOutcome.NothingPrinted;
        }

        var target = settings.ResolveDefault();
        if (target is null)
        {
            return AutonomousPrintOutcome.NothingPrinted;
        }

        var printed = await PrintWithRetryAsync(
            target, p => p.PrintPreCheckAsync(preCheck, orgProfile, footer, ct), target.Name, ct);

        // On failure the default printer's name is the only failed station, and attention is
        // required only when that target cannot fall back to the shared agent.
        return printed
            ? new AutonomousPrintOutcome(LocallyPrintedDocuments.PreCheck, [], false)
            : new AutonomousPrintOutcome(LocallyPrintedDocuments.None, [target.Name], !target.CanFallBackToSharedAgent);
    }

    /// <summary>
    /// The label bundle for the bill, or NULL when any word would not survive the
    /// printer's code page, so the printer falls back to its default labels.
    /// </summary>
    private PreCheckLabels? PrintableLabels(LocalPreCheckLabels? labels)
    {
        // Declared before the null check so both return paths share one mapping; it only runs when
        // a bundle is actually returned.
        PreCheckLabels? Map(LocalPreCheckLabels l) => new()
        {
            Title = l.Title,
            NotFiscal = l.NotFiscal,
            Order = l.Order,
            Table = l.Table,
            Pager = l.Pager,
            Subtotal = l.Subtotal,
            Tax = l.Tax,
            Discount = l.Discount,
            Total = l.Total,
        };

        if (labels is null)
        {
            return null;
        }

        string[] words =
        [
            labels.Title, labels.NotFiscal, labels.Order, labels.Table, labels.Pager,
            labels.Subtotal, labels.Tax, labels.Discount, labels.Total,
        ];

        try
        {
            // With no encoding configured, the words print only when every one is ASCII.
            var encoding = _settingsStore.Load().ResolveDefault()?.TextEncoding;
            if (encoding is null or <= 0)
            {
                // With no code page configured, only pure-ASCII labels are kept; one non-ASCII
                // word drops the whole bundle so the bill never mixes localised and default
                // labels.
                return words.All(static w => w.All(char.IsAscii)) ? Map(labels) : null;
            }

            // Every word, as written and upper-cased, has to read back unchanged off the page.
            var codePage = EscPosBytes.ResolveEncoding(encoding);
            // The upper-cased form is checked too because the printer may set some labels in
            // capitals, and a letter whose capital has no slot in the code page would come back
            // altered even when its lower-case form survives.
            if (words.Any(w =>
                    codePage.GetString(codePage.GetBytes(w)) != w ||
                    codePage.GetString(codePage.GetBytes(w.ToUpperInvariant())) != w.ToUpperInvariant()))
            {
                return null;
            }
        }
        catch (Exception ex)
        {
            // Any failure while resolving or testing the code page is treated like an unprintable
            // word: the bill still prints, just with the printer's own labels.
            _logger.LogInformation("Pre-check labels fall back to English: {Message}", ex.Message);
            return null;
        }

        return Map(labels);
    }

    // ── Fiscal receipt ───────────────────────────────────────────────────

    public async Task<LocalFiscalOutcome> PrintFiscalReceiptAsync(
        LocalFiscalReceipt receipt,
        CancellationToken ct = default)
    {
        var settings = _settingsStore.Load();
        if (!settings.Handles(LocallyPrintedDocuments.FiscalReceipt) || settings.FiscalPrinter is null)
        {
            return LocalFiscalOutcome.NotPrinted;
        }

        var printer = _fiscalPrinters.Create(settings.FiscalPrinter);
        if (printer is null)
        {
            _logger.LogError("Fiscal printer {Vendor} at {Host} could not be opened",
                settings.FiscalPrinter.Vendor, settings.FiscalPrinter.Host);
            // A printer that cannot be opened is reported as a known failure, not an unknown
            // outcome, because nothing was sent to it.
            return new LocalFiscalOutcome(false, null, "Fiscal printer unavailable", false);
        }

        var data = new FiscalReceiptData
        {
            OrderNumber = receipt.OrderNumber,
            PaidAt = receipt.PaidAt,
            SubTotal = receipt.SubTotal,
            Discount = receipt.Discount,
            Total = receipt.Total,
            CashierName = receipt.CashierName,
            CustomerNip = receipt.CustomerNip,
            Items =
            [
                .. receipt.Items.Select(i => new FiscalItem
                {
                    Name = i.Name,
                    VatCategory = i.VatCategory,
                    UnitPrice = i.UnitPrice,
                    Quantity = i.Quantity,
                    Total = i.Total,
                }),
            ],
            Payments =
            [
                .. receipt.Payments.Select(p => new FiscalPayment { Method = p.Method, Amount = p.Amount }),
            ],
        };

        try
        {
            // The fiscal path has no retry, so an uncertain attempt is never sent a second time.
            var outcome = await printer.PrintFiscalReceiptAsync(data, new OrgPrintProfile(), new PrintFooter(), ct);
            if (outcome.Success)
            {
                _logger.LogInformation("Fiscal receipt for order #{Number} printed, fiscal nr {FiscalNumber}",
                    receipt.OrderNumber, outcome.FiscalNumber ?? "—");
                return new LocalFiscalOutcome(true, outcome.FiscalNumber, null, false);
            }

            _logger.LogError("Fiscal receipt for order #{Number} failed{Uncertain}: {Error}",
                receipt.OrderNumber, outcome.OutcomeUnknown ? " (outcome unknown)" : "", outcome.ErrorMessage);
            // The device's own unknown-outcome flag is passed through untouched so the caller can
            // tell a clean refusal from a receipt that may exist.
            return new LocalFiscalOutcome(false, null, outcome.ErrorMessage, outcome.OutcomeUnknown);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Fiscal receipt for order #{Number} threw", receipt.OrderNumber);
            // An exception here is reported with an unknown outcome because the device may already
            // have registered the receipt; the payment should record that it is uncertain.
            return new LocalFiscalOutcome(false, null, ex.Message, true);
        }
    }

    // ── Kitchen tickets ──────────────────────────────────────────────────

    /// <summary>
    /// The surface's outcome, reported the same way the in-app service reports its own, so
    /// the caller's one fallback check reads identically for either.
    /// </summary>
    public async Task<LocalPrintOutcome> PrintKitchenTicketsAsync(
        LocalKitchenTicket ticket,
        CancellationToken ct = default)
    {
        var order = new KitchenOrderData
        {
            OrderNumber = ticket.OrderNumber,
            TableName = ticket.TableName,
            OrderLabel = ticket.OrderLabel,
            SubmittedAt = ticket.SubmittedAt,
            CreatedByName = ticket.CreatedByName,
            ActiveCourse = ticket.ActiveCourse,
            IsCourseStart = ticket.IsCourseStart,
            Items =
            [
                .. ticket.Items.Select(i => new KitchenItem
                {
                    Name = i.Name,
                    Quantity = i.Quantity,
                    Modifiers = [.. i.Modifiers],
                    Station = i.Station,
                    Note = i.Note,
                    Course = i.Course,
                }),
            ],
        };

        var outcome = await PrintKitchenTicketsAsync(order, ct);
        return new LocalPrintOutcome(outcome.Printed, outcome.FailedStations, outcome.RequiresAttention);
    }

    /// <summary>
    /// Splits the order into one ticket per station, prints the groups whose printer this
    /// device can reach and reports the rest, so the order still goes to the agent.
    /// </summary>
    public async Task<AutonomousPrintOutcome> PrintKitchenTicketsAsync(
        KitchenOrderData order,
        CancellationToken ct = default)
    {
        var settings = _settingsStore.Load();
        if (!settings.Handles(LocallyPrintedDocuments.KitchenOrder))
        {
            return AutonomousPrintOutcome.NothingPrinted;
        }

        // Blank, empty and null station names all fall into one group keyed by the empty string,
        // and names that differ only in case share a ticket, so "Grill" and "grill" print once.
        var groups = order.Items
            .GroupBy(i => string.IsNullOrWhiteSpace(i.Station) ? string.Empty : i.Station,
                StringComparer.OrdinalIgnoreCase)
            .ToList();

        // An order with no items sends nothing and reports nothing as failed, so the caller has no
        // station to hand to the agent.
        if (groups.Count == 0)
        {
            return AutonomousPrintOutcome.NothingPrinted;
        }

        var printedStations = new List<string>();
        var failedStations = new List<string>();
        var anyFailureCanFallBack = false;

        foreach (var group in groups)
        {
            var key = group.Key;
            var target = settings.ResolveForStation(key);
            var label = key.Length == 0 ? "(no station)" : key;

            // A station with no local printer counts as failed so the caller's fallback sends the
            // order to the agent, and it always counts as able to fall back.
            if (target is null)
            {
                // Not this terminal's printer — the agent still gets the order and handles it.
                _logger.LogWarning("No local printer for station '{Station}' — leaving it to the shared agent", label);
                failedStations.Add(label);
                anyFailureCanFallBack = true;
                continue;
            }

            var ticket = new KitchenOrderData
            {
                OrderNumber = order.OrderNumber,
                OrderLabel = order.OrderLabel,
                TableName = order.TableName,
                SubmittedAt = order.SubmittedAt,
                CreatedByName = order.CreatedByName,
                StationName = key.Length == 0 ? null : key,
                ActiveCourse = order.ActiveCourse,
                IsCourseStart = order.IsCourseStart,
                Items = [.. group],
            };

            // Each station group gets its own retries, so one unreachable printer does not stop
            // the others from printing.
            if (await PrintWithRetryAsync(target, p => p.PrintKitchenOrderAsync(ticket, null, ct), label, ct))
            {
                printedStations.Add(label);
            }
            else
            {
                failedStations.Add(label);
                // The flag ends up true if at least one failed station can reach the shared agent;
                // attention is only demanded when none can.
                anyFailureCanFallBack |= target.CanFallBackToSharedAgent;
            }
        }

        // Kitchen tickets are reported as printed only when every group printed; a partial success
        // reports None, so the whole order goes to the agent.
        if (failedStations.Count == 0)
        {
            _logger.LogInformation("Order #{Number}: printed {Count} kitchen ticket(s) on this terminal",
                order.OrderNumber, printedStations.Count);
            return new AutonomousPrintOutcome(LocallyPrintedDocuments.KitchenOrder, [], false);
        }

        // Example: two failed stations, one without a local printer and one whose target cannot
        // fall back, gives true for the flag and so no attention required.
        var requiresAttention = !anyFailureCanFallBack;
        _logger.LogWarning(
            "Order #{Number}: {Failed} of {Total} kitchen ticket(s) failed ({Stations}) — handing the order to the shared agent{Note}",
            order.OrderNumber, failedStations.Count, groups.Count, string.Join(", ", failedStations),
            printedStations.Count > 0 ? "; already-printed stations may print a second copy" : "");

        // Stations that did print are not listed, yet the agent receives the whole order, which is
        // why the log warns of possible second copies.
        return new AutonomousPrintOutcome(LocallyPrintedDocuments.None, failedStations, requiresAttention);
    }

    /// <summary>
    /// Sends one document with one retry. <c>true</c> only when a job was accepted. A
    /// device that cannot be opened at all is not retried.
    /// </summary>
    private async Task<bool> PrintWithRetryAsync(
        LocalPrinterTarget target,
        Func<IKitchenPrinter, Task<PrintResult>> print,
        string label,
        CancellationToken ct)
    {
        for (var attempt = 1; attempt <= MaxAttempts; attempt++)
        {
            // Checked before each attempt, so a cancellation during the retry delay or between
            // attempts stops the loop before another job is sent.
            ct.ThrowIfCancellationRequested();

            // A fresh transport is created for every attempt, so a retry does not reuse a
            // connection that just failed.
            var printer = _transports.Create(target);
            if (printer is null)
            {
                // If the device cannot be opened, it returns at once with no retry or delay, since
                // a second attempt would try the same target.
                return false;
            }

            try
            {
                var result = await print(printer);
                if (result.Success)
                {
                    return true;
                }

                _logger.LogWarning("Print to '{Printer}' for {Label} failed (attempt {Attempt}/{Max}): {Error}",
                    target.Name, label, attempt, MaxAttempts, result.ErrorMessage);
            }
            catch (OperationCanceledException)
            {
                // Cancellation is rethrown, not logged as a failed attempt, so the caller sees the
                // cancel and not a plain false.
                throw;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Print to '{Printer}' for {Label} threw (attempt {Attempt}/{Max})",
                    target.Name, label, attempt, MaxAttempts);
            }

            // The delay only comes between attempts; after the last failure the method returns
            // with no wait.
            if (attempt < MaxAttempts)
            {
                await Task.Delay(RetryDelay, ct);
            }
        }

        return false;
    }
}
