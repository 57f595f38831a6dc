/*
 * Runs as a hosted background loop that waits for saved agent settings with a non-empty key,
 * points the API client at the backend, and then repeats one cycle every few seconds until the
 * saved key or URL changes. Each cycle may refetch the printer configuration, checks backend
 * commands, syncs the offline staff roster when due, and takes at most one pending job, which it
 * claims, prints and reports as completed or failed. Jobs are dispatched by type: fiscal jobs go
 * to a fiscal device, and kitchen tickets, pre-checks and invoices go to the ESC/POS printer list,
 * falling back to its other printers. The printer fields are shared state that a config refresh
 * replaces and an unlink or disconnect empties. The worker also prints kitchen tickets for offline
 * orders through IOfflineKitchenPrinter, and it hands itself to the LAN server it starts and
 * stops.
 */
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using DraneTro.PrintAgent.Lan;
using DraneTro.PrintAgent.Models;
using DraneTro.PrintAgent.Printers;
using DraneTro.PrintAgent.Services;
using System.Diagnostics;
using System.Text.Json;

namespace DraneTro.PrintAgent.Workers;

/// <summary>
/// Besides the poll loop, the class serves PrintOfflineKitchenAsync, which runs outside the cycle
/// and is serialized by its own gate.
/// </summary>
public sealed class PrintJobPollerWorker : BackgroundService, IOfflineKitchenPrinter
{
    /// <summary>
    /// How long the private IPv4 list sent with each poll stays cached; LanAddresses rescans the
    /// network only once the cached list is older than this.
    /// </summary>
    private static readonly TimeSpan LanAddressesRefresh = TimeSpan.FromSeconds(60);

    /// <summary>
    /// Property names in the payload match case-insensitively, and enum values may arrive as their
    /// names instead of numbers.
    /// </summary>
    private static readonly JsonSerializerOptions PayloadOpts = new()
    {
        PropertyNameCaseInsensitive = true,
        Converters = { new System.Text.Json.Serialization.JsonStringEnumConverter() }
    };

    /// <summary>
    /// The first sync after each link runs at once, because RunAsync resets _nextRosterSyncAt to
    /// MinValue.
    /// </summary>
    public static readonly TimeSpan OfflineRosterInterval = TimeSpan.FromMinutes(5);

    private readonly AgentApiClient _api;
    private readonly IConfigStore _config;
    private readonly PrinterFactory _factory;
    private readonly IPrinterDiscovery _discovery;
    private readonly ILogger<PrintJobPollerWorker> _logger;
    private readonly AgentStats _stats;

    /// <summary>
    /// Holds the offline staff roster and any queued PIN-attempt reports; the LAN server receives
    /// the same instance, and every unlink path clears it.
    /// </summary>
    public OfflinePinChecker PinChecker { get; }

    /// <summary>
    /// A refetch happens on every 20th cycle; with the 3-second wait and no triggered polls, that
    /// is about once a minute plus the time the cycles take.
    /// </summary>
    private const int ConfigRefreshEvery = 20;

    /// <summary>
    /// Only these job types need a fiscal device, so only they can force a config refresh for an
    /// unknown printer id; the comparison is ordinal and therefore case-sensitive.
    /// </summary>
    private static readonly HashSet<string> FiscalJobTypes = new(StringComparer.Ordinal)
    {
        PrintJobTypes.FiscalReceipt,
        PrintJobTypes.DailyReport,
        PrintJobTypes.ReturnProtocol,
    };

    /// <summary>
    /// A station ticket that printed successfully offline is remembered this long, so an order
    /// re-sent within 24 hours does not print the same station twice.
    /// </summary>
    private static readonly TimeSpan OfflinePrintMemory = TimeSpan.FromHours(24);

    private IReadOnlyList<string> _lanAddresses = Array.Empty<string>();
    /// <summary>
    /// MinValue makes the first LanAddresses call scan at once.
    /// </summary>
    private DateTime _lanAddressesAt = DateTime.MinValue;

    /// <summary>
    /// Starts at zero with a maximum of one, so triggers that arrive while one is already pending
    /// collapse into a single early poll.
    /// </summary>
    private readonly SemaphoreSlim _trigger = new(0, 1);

    /// <summary>
    /// Created in the constructor, started in ExecuteAsync, and disposed when ExecuteAsync ends.
    /// </summary>
    private readonly LanPinServer _lan;

    /// <summary>
    /// The default fiscal device; jobs use it when they are not routed by printer id, and test
    /// prints and pre-checks fall back to it.
    /// </summary>
    private IFiscalPrinter? _fiscalPrinter;

    /// <summary>
    /// Fiscal devices keyed by printer config id, rebuilt on every successful config refresh.
    /// </summary>
    private IReadOnlyDictionary<Guid, IFiscalPrinter> _fiscalPrinters =
        new Dictionary<Guid, IFiscalPrinter>();

    /// <summary>
    /// Set when the fetched config carries a FiscalPrinters list, even an empty one; fiscal jobs
    /// then resolve by their PrinterConfigId, and an unknown id forces a refresh.
    /// </summary>
    private bool _routesFiscalByPrinter;
    /// <summary>
    /// The order matters: the first printer takes tickets whose station matches no printer, and the
    /// last is the counter printer for pre-checks and invoices. The field is replaced with a new
    /// list, never mutated.
    /// </summary>
    private List<IKitchenPrinter> _kitchenPrinters = new();
    /// <summary>
    /// Reset to zero on each link, so the refresh cadence restarts with the new settings.
    /// </summary>
    private int _pollCount;

    private DateTime _nextRosterSyncAt = DateTime.MinValue;

    /// <summary>
    /// Maps "orderKey|STATION" to the UTC time it printed; it is read and written only while
    /// _offlineGate is held.
    /// </summary>
    private readonly Dictionary<string, DateTime> _offlinePrinted = new(StringComparer.Ordinal);
    /// <summary>
    /// Serializes offline print calls, so the check of a key and its recording cannot interleave
    /// between two callers.
    /// </summary>
    private readonly SemaphoreSlim _offlineGate = new(1, 1);

    public PrintJobPollerWorker(
        AgentApiClient api,
        IConfigStore config,
        PrinterFactory factory,
        IPrinterDiscovery discovery,
        ILogger<PrintJobPollerWorker> logger,
        AgentStats stats,
        OfflinePinChecker? pinChecker = null)
    {
        _api = api;
        _config = config;
        _factory = factory;
        _discovery = discovery;
        _logger = logger;
        _stats = stats;
        // A fresh checker is used when dependency injection supplies none.
        PinChecker = pinChecker ?? new OfflinePinChecker();
        // The device-name lambda reads the config file on each call, so a renamed device shows
        // without a restart.
        _lan = new LanPinServer(
            PinChecker,
            logger,
            9201,
            9202,
            () => _config.Load()?.DeviceName,
            this);
    }

    /// <summary>
    /// Requests an immediate poll.
    /// </summary>
    public void TriggerImmediatePoll()
    {
        // Releasing only at count zero keeps the semaphore within its maximum of one; Release past
        // that maximum would throw, so extra triggers are simply dropped.
        if (_trigger.CurrentCount == 0)
            _trigger.Release();
    }

    protected override async Task ExecuteAsync(CancellationToken ct)
    {
        // The LAN server starts before any settings exist, and the finally disposes it whether
        // RunAsync ends by cancellation or by an exception.
        _lan.Start();
        try
        {
            await RunAsync(ct);
        }
        finally
        {
            await _lan.DisposeAsync();
        }
    }

    private async Task RunAsync(CancellationToken ct)
    {
        // Each pass of this outer loop covers the lifetime of one link, meaning one pair of key
        // and backend URL.
        while (!ct.IsCancellationRequested)
        {
            AgentSettings? settings = null;
            // Rechecks every 2 seconds until a key is saved; a cancelled Task.Delay throws
            // OperationCanceledException, which leaves RunAsync.
            while (!ct.IsCancellationRequested)
            {
                settings = _config.Load();
                if (settings is { AgentKey.Length: > 0 })
                    break;
                _logger.LogInformation("Waiting for agent configuration at {Path}…", _config.ConfigFilePath);
                await Task.Delay(TimeSpan.FromSeconds(2), ct);
            }
            // Settings are still null only when cancellation came before the first load.
            if (settings is null || ct.IsCancellationRequested)
                return;

            _api.Configure(settings.BackendUrl, settings.AgentKey);
            // Both resets make the refresh cadence and the first roster sync start over for the
            // new link.
            _pollCount = 0;
            _nextRosterSyncAt = DateTime.MinValue;
            _logger.LogInformation("Agent configured — backendUrl={Url} deviceId={DeviceId}",
                settings.BackendUrl, settings.DeviceId);

            // The initial fetch runs before the start message, so that message reports the
            // printers this config produced.
            await RefreshPrinterConfigAsync(ct);
            _logger.LogInformation("DraneTro Print Agent started. Backend: {Url} | Fiscal: {Fiscal} | Kitchen: {Kitchen}",
                settings.BackendUrl,
                _fiscalPrinter is null ? "none" : "configured",
                _kitchenPrinters.Count);

            // The loop ends once the saved settings stop matching this link, for example after
            // CheckCommandsAsync clears the config or a different key or URL is saved.
            while (!ct.IsCancellationRequested && IsSameLink(settings, _config.Load()))
            {
                try
                {
                    _pollCount++;
                    // Refetches on cycles 20, 40 and so on; the fetch at the top of the link
                    // covers the start.
                    if (_pollCount % ConfigRefreshEvery == 0) await RefreshPrinterConfigAsync(ct);
                    await CheckCommandsAsync(ct);
                    await SyncOfflineRosterIfDueAsync(ct);
                    // Commands run first, so a deregistration clears the config before a job is
                    // polled; then comes the roster, and then at most one job per cycle.
                    await PollAndPrintAsync(ct);
                }
                catch (OperationCanceledException) { break; }
                catch (Exception ex)
                {
                    // A failed cycle counts as a failed poll, and the loop continues after the
                    // usual wait.
                    _stats.RecordPoll(false);
                    _logger.LogError(ex, "Unhandled error in poll cycle");
                }

                // Waits up to 3 seconds, or less if an immediate poll was triggered. The trigger
                // wait ends with the timeout, so no stale wait is left to consume a later trigger.
                try { await _trigger.WaitAsync(TimeSpan.FromSeconds(3), ct); } catch (OperationCanceledException) { }
            }

            // If settings are still saved, a different link replaced the old one. Both branches
            // drop the printers and roster so nothing from the old link carries over, and the
            // outer loop then loads the new settings or waits for them.
            if (!ct.IsCancellationRequested && _config.IsConfigured())
            {
                _logger.LogInformation("Agent re-linked — reconnecting with the new configuration");
                _api.Reset();
                _stats.Reset();
                PinChecker.Clear();
                _fiscalPrinter = null;
                _fiscalPrinters = new Dictionary<Guid, IFiscalPrinter>();
                _kitchenPrinters = new List<IKitchenPrinter>();
            }
            else if (!_config.IsConfigured())
            {
                _logger.LogInformation("Configuration cleared — agent disconnected, waiting for re-configuration");
                _api.Reset();
                _stats.Reset();
                PinChecker.Clear();
                _fiscalPrinter = null;
                _fiscalPrinters = new Dictionary<Guid, IFiscalPrinter>();
                _kitchenPrinters = new List<IKitchenPrinter>();
            }
        }
    }

    /// <summary>
    /// True only when the saved key and URL are both non-empty and equal the current ones, compared
    /// ordinally. For example, once the saved key is cleared this returns false and the inner loop
    /// exits.
    /// </summary>
    private static bool IsSameLink(AgentSettings current, AgentSettings? saved)
        => saved is { AgentKey.Length: > 0, BackendUrl.Length: > 0 }
           && saved.AgentKey == current.AgentKey
           && saved.BackendUrl == current.BackendUrl;

    /// <summary>
    /// Throttled to OfflineRosterInterval. The next time is set before any network call, so a
    /// failing sync is not retried until the next interval.
    /// </summary>
    private async Task SyncOfflineRosterIfDueAsync(CancellationToken ct)
    {
        var nowForSync = DateTime.UtcNow;
        if (nowForSync < _nextRosterSyncAt) return;
        _nextRosterSyncAt = nowForSync + OfflineRosterInterval;

        // A snapshot taken before the sync, which the log compares against afterwards to count
        // staff added and removed.
        var before = _stats.GetRosterStatus(nowForSync);

        // Queued reports are taken out and put back if the upload fails, so they go out again on
        // the next sync; nothing is sent when the queue is empty.
        var reports = PinChecker.TakeReports();
        if (reports.Count > 0 && !await _api.ReportOfflinePinAttemptsAsync(reports, ct))
            PinChecker.RestoreReports(reports);

        // Ok replaces the roster when a listing came back, NotEnabled clears it, and any other
        // result keeps the roster the agent already has.
        var (result, listing) = await _api.GetOfflineStaffListAsync(ct);
        switch (result)
        {
            case OfflineRosterSyncResult.Ok:
                if (listing is not null) PinChecker.Replace(listing);
                break;
            case OfflineRosterSyncResult.NotEnabled:
                PinChecker.Clear();
                break;
        }

        // On a failure the listing is null, so the roster is recorded as null along with the
        // result and times.
        _stats.RecordRosterSync(result, listing?.ToRoster(), nowForSync, _nextRosterSyncAt);
        var after = _stats.GetRosterStatus(nowForSync);

        switch (result)
        {
            case OfflineRosterSyncResult.Ok:
                // Diffs by StaffId. For example, before {1,2,3} and after {2,3,4} logs +1 and −1.
                var b = before.People.Select(p => p.StaffId).ToHashSet();
                var a = after.People.Select(p => p.StaffId).ToHashSet();
                _logger.LogInformation(
                    "Staff list synced: {Count} can sign in offline (+{Added}, −{Removed})",
                    after.CanSignInNow, a.Except(b).Count(), b.Except(a).Count());
                break;
            case OfflineRosterSyncResult.NotEnabled:
                // Logged only on the change into NotEnabled, so it does not repeat every five
                // minutes.
                if (before.LastResult != OfflineRosterSyncResult.NotEnabled)
                    _logger.LogInformation("Offline sign-in is not turned on for this agent — no staff list kept");
                break;
            // Every other result is reported as an unreachable server; the times of the kept list
            // are shown in local HH:mm, or as a dash when unknown.
            default:
                _logger.LogWarning(
                    "Staff list sync failed: server unreachable. Keeping the list from {From} ({Count} people, valid until {Until})",
                    after.ListFromUtc?.ToLocalTime().ToString("HH:mm") ?? "—",
                    after.CanSignInNow,
                    after.ValidUntilUtc?.ToLocalTime().ToString("HH:mm") ?? "—");
                break;
        }
    }

    private async Task RefreshPrinterConfigAsync(CancellationToken ct)
    {
        _logger.LogInformation("Fetching printer config…");
        var cfg = await _api.GetAgentConfigAsync(ct);
        // When the fetch returns null, the existing printer fields are left as they were, and only
        // the reported printer info is cleared.
        if (cfg is null)
        {
            _logger.LogWarning("Could not fetch agent config from backend — printers will not be configured. " +
                              "Ensure a Fiscal printer config exists and the device is linked to it.");
            _stats.SetPrinterInfo(null, 0);
            return;
        }

        // The factory builds the default fiscal device, the keyed fiscal map and the kitchen list
        // from the same config.
        _fiscalPrinter = _factory.CreateFiscalPrinter(cfg);
        _fiscalPrinters = _factory.CreateFiscalPrinters(cfg);
        _routesFiscalByPrinter = cfg.FiscalPrinters is not null;
        _kitchenPrinters = _factory.CreateKitchenPrinters(cfg).ToList();

        // The summary uses the config's default fiscal vendor, connection type and host:port, not
        // each keyed device.
        var fiscalChain = _fiscalPrinter is null
            ? "none"
            : $"{cfg.FiscalVendor} / {cfg.FiscalConnectionType} / {cfg.FiscalHost}:{cfg.FiscalPort}";
        _logger.LogInformation(
            "Fiscal: {Fiscal} ({FiscalCount} device(s)) | Kitchen: {KitchenCount} printer(s)",
            fiscalChain, _fiscalPrinters.Count, _kitchenPrinters.Count);
        foreach (var kp in _kitchenPrinters)
            _logger.LogInformation("  Kitchen printer: station={Station} type={Type}",
                kp.StationName, kp.GetType().Name);

        // The chain is reported as null when there is no default fiscal device, even if keyed
        // devices exist.
        _stats.SetPrinterInfo(_fiscalPrinter is null ? null : fiscalChain, _kitchenPrinters.Count);
    }

    private async Task CheckCommandsAsync(CancellationToken ct)
    {
        // The second tuple element is ignored; the deregistration flag is read from the client
        // after the call.
        var (cmd, _) = await _api.GetCommandsAsync(ct);
        var unauthorized = _api.Unauthorized;
        // Clearing the saved config makes IsSameLink false, so the inner loop exits after this
        // cycle, and RunAsync's not-configured branch then also resets the API client.
        if (unauthorized)
        {
            _logger.LogInformation("Agent has been deregistered by backend — clearing configuration");
            _config.Clear();
            _stats.Reset();
            PinChecker.Clear();
            _fiscalPrinter = null;
            _fiscalPrinters = new Dictionary<Guid, IFiscalPrinter>();
            _kitchenPrinters = new List<IKitchenPrinter>();
            return;
        }

        // With no command, the active status stays as it was.
        if (cmd is null) return;

        if (cmd.DisconnectRequested)
        {
            _logger.LogInformation("Disconnect requested by backend — clearing configuration");
            _config.Clear();
            _stats.Reset();
            PinChecker.Clear();
            _fiscalPrinter = null;
            _fiscalPrinters = new Dictionary<Guid, IFiscalPrinter>();
            _kitchenPrinters = new List<IKitchenPrinter>();
            return;
        }

        _stats.SetActiveStatus(cmd.IsActive);

        // Discovery runs only when the backend asks for it.
        if (!cmd.ScanRequested) return;

        _logger.LogInformation("Scan requested by backend — running printer discovery…");
        try
        {
            var result = await _discovery.ScanAsync(ct);
            // The anonymous object's camelCase property names become the JSON field names as
            // written.
            var json = JsonSerializer.Serialize(new
            {
                printers = result.Printers,
                comPorts = result.ComPorts,
                installedPrinters = result.InstalledPrinters,
                usbDevices = result.UsbDevices,
                error = result.Error
            });
            await _api.PostScanResultAsync(json, ct);
            _logger.LogInformation("Scan complete — {Printers} network, {Com} COM, {Installed} installed, {Usb} USB",
                result.Printers.Count, result.ComPorts.Count, result.InstalledPrinters.Count, result.UsbDevices.Count);
        }
        catch (OperationCanceledException) { throw; }
        catch (Exception ex)
        {

            _logger.LogError(ex, "Printer scan failed");
            await _api.PostScanResultAsync(JsonSerializer.Serialize(new { error = ex.Message }), ct);
        }
    }

    private IReadOnlyList<string> LanAddresses()
    {
        // While the LAN server is not listening, no addresses are advertised.
        if (_lan.ListeningPort is null) return Array.Empty<string>();

        var now = DateTime.UtcNow;
        if (now - _lanAddressesAt > LanAddressesRefresh)
        {
            _lanAddresses = LocalNetwork.PrivateIPv4Addresses();
            _lanAddressesAt = now;
        }
        return _lanAddresses;
    }

    private async Task PollAndPrintAsync(CancellationToken ct)
    {
        // The poll sends the LAN addresses and port. It counts as successful once the request
        // returns, even when no job is pending.
        var job = await _api.GetPendingAsync(ct, LanAddresses(), _lan.ListeningPort);
        _stats.RecordPoll(true);
        if (job is null) return;

        _logger.LogInformation("Job {JobId} received | type={Type} | payload={PayloadLength} chars",
            job.Id, job.Type, job.Payload.Length);

        // The refresh runs before the claim, so a newly added fiscal device is routable when the
        // job executes.
        if (NamesUnknownFiscalPrinter(job))
        {
            _logger.LogInformation("Job {JobId} names fiscal printer {PrinterId} not yet known — refreshing config",
                job.Id, job.PrinterConfigId);
            await RefreshPrinterConfigAsync(ct);
        }

        // A job that could not be claimed is left alone and neither printed nor reported.
        var claimed = await _api.ClaimAsync(job.Id, ct);
        if (!claimed)
        {
            _logger.LogWarning("Failed to claim job {JobId} — another agent may have taken it", job.Id);
            return;
        }

        _logger.LogInformation("Job {JobId} claimed — executing…", job.Id);
        var sw = Stopwatch.StartNew();

        PrintResult result;
        // Exceptions other than cancellation become a failed result, so the backend still hears
        // the outcome of the claimed job.
        try
        {
            result = await ExecuteJobAsync(job, ct);
        }
        catch (OperationCanceledException) { throw; }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Job {JobId} threw during execution after {Ms}ms",
                job.Id, sw.ElapsedMilliseconds);
            result = PrintResult.Fail(ex.Message);
        }

        _logger.LogInformation(
            "Job {JobId} finished in {Ms}ms — success={Success}{Error}",
            job.Id, sw.ElapsedMilliseconds, result.Success,
            result.ErrorMessage != null ? $" | error: {result.ErrorMessage}" : "");

        if (result.Success)
        {
            _stats.RecordCompleted();
            // A successful result reports its fiscal number and device number with the completion.
            await _api.CompleteAsync(job.Id, result.FiscalNumber, result.DeviceUniqueNumber, ct);
        }
        else
        {
            _stats.RecordFailed();
            // A failed result without a message is reported as "Unknown error".
            await _api.FailAsync(job.Id, result.ErrorMessage ?? "Unknown error", ct);
        }
    }

    /// <summary>
    /// Example: with routing by printer on and a map holding only A, a FiscalReceipt job naming B
    /// returns true. Jobs of a non-fiscal type, or jobs with no id, return false.
    /// </summary>
    private bool NamesUnknownFiscalPrinter(PendingJob job)
        => _routesFiscalByPrinter
           && FiscalJobTypes.Contains(job.Type)
           && job.PrinterConfigId is { } id
           && !_fiscalPrinters.ContainsKey(id);

    private async Task<PrintResult> ExecuteJobAsync(PendingJob job, CancellationToken ct)
    {
        PrintJobPayload? payload;
        try
        {
            // Parse errors and a null payload become failed results rather than exceptions.
            payload = JsonSerializer.Deserialize<PrintJobPayload>(job.Payload, PayloadOpts);
        }
        catch (JsonException ex)
        {
            _logger.LogError(ex, "Job {JobId} — payload JSON parse error", job.Id);
            return PrintResult.Fail($"Payload parse error: {ex.Message}");
        }

        if (payload is null)
        {
            _logger.LogError("Job {JobId} — payload deserialized to null", job.Id);
            return PrintResult.Fail("Empty payload");
        }

        _logger.LogDebug("Job {JobId} payload — type={Type} orderId={OrderId} hasFiscal={Fiscal} hasKitchen={Kitchen} hasPreCheck={PreCheck} hasTest={Test}",
            job.Id, payload.Type, payload.OrderId,
            payload.FiscalReceipt is not null, payload.KitchenOrder is not null,
            payload.PreCheck is not null, payload.TestPrint is not null);
        // Dispatch uses job.Type rather than payload.Type, and an unrecognized type fails the job.
        return job.Type switch
        {
            PrintJobTypes.FiscalReceipt => await PrintFiscalAsync(job, payload, ct),
            PrintJobTypes.DailyReport => await PrintDailyReportAsync(job, payload, ct),
            PrintJobTypes.ReturnProtocol => await PrintReturnProtocolAsync(job, payload, ct),
            PrintJobTypes.KitchenOrder => await PrintKitchenAsync(job.Id, payload, ct),
            PrintJobTypes.PreCheck => await PrintPreCheckAsync(job, payload, ct),
            PrintJobTypes.InvoicePrintout => await PrintInvoiceAsync(job.Id, payload, ct),
            PrintJobTypes.TestPrint => await PrintTestAsync(job.Id, payload, ct),
            _ => UnknownJobType(job.Id, job.Type)
        };
    }

    /// <summary>
    /// Hands the job's id, the routing flag, the keyed map and the default device to
    /// FiscalJobRouting; when no printer comes back, error holds the reason.
    /// </summary>
    private IFiscalPrinter? ResolveFiscalPrinter(PendingJob job, out string error) =>
        FiscalJobRouting.Resolve(job.PrinterConfigId, _routesFiscalByPrinter, _fiscalPrinters, _fiscalPrinter, out error);

    private async Task<PrintResult> PrintFiscalAsync(PendingJob job, PrintJobPayload payload, CancellationToken ct)
    {
        var id = job.Id;
        // The printer is resolved before the payload is checked, so a missing device is reported
        // ahead of missing data.
        var printer = ResolveFiscalPrinter(job, out var error);
        if (printer is null)
        {
            _logger.LogError("Job {JobId} FiscalReceipt — {Error}", id, error);
            return PrintResult.Fail(error);
        }

        if (payload.FiscalReceipt is null)
        {
            _logger.LogError("Job {JobId} FiscalReceipt — FiscalReceipt data missing from payload", id);
            return PrintResult.Fail("FiscalReceipt data missing from payload");
        }

        _logger.LogInformation("Job {JobId} FiscalReceipt — order #{Number} {Items} items total={Total}",
            id, payload.FiscalReceipt.OrderNumber,
            payload.FiscalReceipt.Items.Count, payload.FiscalReceipt.Total);

        // A missing org profile is replaced by an empty default profile.
        return await printer.PrintFiscalReceiptAsync(
            payload.FiscalReceipt,
            payload.OrgProfile ?? new OrgPrintProfile(),
            payload.Footer,
            ct);
    }

    private async Task<PrintResult> PrintDailyReportAsync(PendingJob job, PrintJobPayload payload, CancellationToken ct)
    {
        var id = job.Id;
        var printer = ResolveFiscalPrinter(job, out var error);
        if (printer is null)
        {
            _logger.LogError("Job {JobId} DailyReport — {Error}", id, error);
            return PrintResult.Fail(error);
        }

        // When the payload has no report data, one is created stamped with the local current time.
        var data = payload.FiscalDailyReport ?? new FiscalDailyReportData { RequestedAtLocal = DateTime.Now };

        _logger.LogInformation("Job {JobId} DailyReport — raport dobowy requested at {At} by {Cashier}",
            id, data.RequestedAtLocal, data.CashierName ?? "—");

        return await printer.PrintDailyReportAsync(
            data,
            payload.OrgProfile ?? new OrgPrintProfile(),
            ct);
    }

    private async Task<PrintResult> PrintReturnProtocolAsync(PendingJob job, PrintJobPayload payload, CancellationToken ct)
    {
        var id = job.Id;
        var printer = ResolveFiscalPrinter(job, out var error);
        if (printer is null)
        {
            _logger.LogError("Job {JobId} ReturnProtocol — {Error}", id, error);
            return PrintResult.Fail(error);
        }

        if (payload.ReturnProtocol is null)
        {
            _logger.LogError("Job {JobId} ReturnProtocol — ReturnProtocol data missing from payload", id);
            return PrintResult.Fail("ReturnProtocol data missing from payload");
        }

        _logger.LogInformation("Job {JobId} ReturnProtocol — order #{Number}, {Count} line(s)",
            id, payload.ReturnProtocol.OriginalOrderNumber, payload.ReturnProtocol.Lines.Count);

        return await printer.PrintReturnProtocolAsync(
            payload.ReturnProtocol,
            payload.OrgProfile ?? new OrgPrintProfile(),
            ct);
    }

    private Task<PrintResult> PrintKitchenAsync(
        Guid jobId, PrintJobPayload payload, CancellationToken ct)
    {
        if (payload.KitchenOrder is null)
        {
            _logger.LogError("Job {JobId} KitchenOrder — KitchenOrder data missing from payload", jobId);
            return Task.FromResult(PrintResult.Fail("KitchenOrder data missing from payload"));
        }

        // With no kitchen printers the job succeeds without printing anything, so the backend
        // marks it completed.
        if (_kitchenPrinters.Count == 0)
        {
            _logger.LogInformation("Job {JobId} KitchenOrder — no kitchen printers configured, skipping", jobId);
            return Task.FromResult(PrintResult.Ok());
        }

        return PrintKitchenTicketAsync($"Job {jobId}",
            payload.KitchenOrder, payload.OrgProfile, ct);
    }

    public async Task<OfflineKitchenPrintResult> PrintOfflineKitchenAsync(
        string orderKey, IReadOnlyList<KitchenOrderData> tickets, CancellationToken ct)
    {
        // The labels are computed up front so the early exits can report every station as failed.
        var allStations = tickets
            .Select(t => KitchenStations.Label(t.StationName))
            .ToList();

        // An empty order key, or no tickets at all, fails at once; with no tickets the failed list
        // is empty.
        if (string.IsNullOrWhiteSpace(orderKey) || tickets.Count == 0)
            return OfflineKitchenPrintResult.Failed(allStations);

        if (_kitchenPrinters.Count == 0)
        {
            _logger.LogWarning(
                "Offline order {OrderKey}: no kitchen printers known yet — left for the server's queue",
                orderKey);
            return OfflineKitchenPrintResult.Failed(allStations);
        }

        // The wait honors cancellation; once the gate is taken, the finally always releases it.
        await _offlineGate.WaitAsync(ct);
        try
        {
            var now = DateTime.UtcNow;
            // Expired entries are pruned on each call; ToList copies the keys first so the
            // dictionary is not modified while it is enumerated.
            foreach (var expired in _offlinePrinted
                .Where(kv => now - kv.Value > OfflinePrintMemory)
                .Select(kv => kv.Key).ToList())
                _offlinePrinted.Remove(expired);

            var failed = new List<string>();
            foreach (var ticket in tickets)
            {
                var station = KitchenStations.Label(ticket.StationName);
                // The station label is upper-cased invariantly, so labels differing only in case
                // share one entry; for example, key "A1" and label "Bar" give "A1|BAR".
                var printedKey = orderKey + "|" + station.ToUpperInvariant();
                // A station printed before is skipped and not counted as failed.
                if (_offlinePrinted.ContainsKey(printedKey))
                {
                    _logger.LogInformation(
                        "Offline order {OrderKey}: '{Station}' already printed", orderKey, station);
                    continue;
                }

                var result = await PrintKitchenTicketAsync(
                    $"Offline order {orderKey}", ticket, profile: null, ct);
                if (result.Success)
                {
                    // Only successes are recorded, so a failed station prints again on a later
                    // call.
                    _offlinePrinted[printedKey] = DateTime.UtcNow;
                    _stats.RecordCompleted();
                }
                else
                {
                    failed.Add(station);
                }
            }

            // The call succeeds only when no station failed; skipped stations count as done.
            return new OfflineKitchenPrintResult(failed.Count == 0, failed);
        }
        finally
        {
            _offlineGate.Release();
        }
    }

    private async Task<PrintResult> PrintKitchenTicketAsync(
        string job, KitchenOrderData ticket, OrgPrintProfile? profile, CancellationToken ct)
    {
        // The local keeps the list read at the start, even if a config refresh replaces the field
        // while the ticket prints.
        var printers = _kitchenPrinters;
        IKitchenPrinter primary;
        // A null station or "*" means no station. Both callers check that the list is non-empty,
        // which printers[0] relies on.
        if (ticket.StationName is { } stationName and not "*")
        {
            // Picks the first printer whose station name matches, ignoring case.
            var matched = printers.FirstOrDefault(p =>
                string.Equals(p.StationName, stationName, StringComparison.OrdinalIgnoreCase));
            if (matched is not null)
            {
                primary = matched;
                _logger.LogInformation("{Job} KitchenOrder — station '{Station}' matched printer '{Printer}'",
                    job, stationName, primary.StationName);
            }
            else
            {
                primary = printers[0];
                _logger.LogWarning("{Job} KitchenOrder — station '{Station}' not matched, using '{Printer}'",
                    job, stationName, primary.StationName);
            }
        }
        else
        {
            primary = printers[0];
            _logger.LogInformation("{Job} KitchenOrder — no station, using '{Printer}'", job, primary.StationName);
        }

        var result = await primary.PrintKitchenOrderAsync(ticket, profile, ct);
        if (result.Success) return result;

        // Fallbacks keep list order and leave out the primary by reference.
        var fallbacks = printers.Where(p => p != primary).ToList();
        if (fallbacks.Count == 0) return result;

        _logger.LogWarning("{Job} KitchenOrder — '{Printer}' failed ({Error}), trying {Count} fallback(s)",
            job, primary.StationName, result.ErrorMessage, fallbacks.Count);

        foreach (var fallback in fallbacks)
        {
            _logger.LogInformation("{Job} KitchenOrder — fallback printer '{Station}'", job, fallback.StationName);
            result = await fallback.PrintKitchenOrderAsync(ticket, profile, ct);
            if (result.Success) return result;
            _logger.LogWarning("{Job} KitchenOrder — '{Station}' also failed: {Error}",
                job, fallback.StationName, result.ErrorMessage);
        }

        // When every printer fails, the last printer's failure is returned.
        return result;
    }

    private async Task<PrintResult> PrintInvoiceAsync(
        Guid jobId, PrintJobPayload payload, CancellationToken ct)
    {
        if (payload.Invoice is null)
        {
            _logger.LogError("Job {JobId} InvoicePrintout — invoice data missing from payload", jobId);
            return PrintResult.Fail("Invoice data missing from payload");
        }

        // Without an ESC/POS printer the invoice fails outright; unlike a pre-check, there is no
        // fiscal fallback.
        if (_kitchenPrinters.Count == 0)
            return PrintResult.Fail(
                "No ESC/POS receipt printer on this agent can print the invoice's KSeF QR code.");

        // The counter printer is the last receipt printer — the same convention a pre-check uses.
        var primary = _kitchenPrinters.Last();
        _logger.LogInformation("Job {JobId} InvoicePrintout — {Number} on '{Printer}'",
            jobId, payload.Invoice.Number, primary.StationName);

        var result = await primary.PrintInvoiceAsync(payload.Invoice, ct);
        if (result.Success) return result;

        // Fallbacks are tried in list order, skipping the counter printer.
        foreach (var fallback in _kitchenPrinters.Where(p => p != primary))
        {
            _logger.LogWarning("Job {JobId} InvoicePrintout — '{Printer}' failed ({Error}), trying '{Next}'",
                jobId, primary.StationName, result.ErrorMessage, fallback.StationName);
            result = await fallback.PrintInvoiceAsync(payload.Invoice, ct);
            if (result.Success) return result;
        }

        return result;
    }

    private async Task<PrintResult> PrintPreCheckAsync(PendingJob job, PrintJobPayload payload, CancellationToken ct)
    {
        var jobId = job.Id;
        if (payload.PreCheck is null)
        {
            _logger.LogError("Job {JobId} PreCheck — PreCheck data missing from payload", jobId);
            return PrintResult.Fail("PreCheck data missing from payload");
        }

        // No ESC/POS printer on this agent: fall back to the non-fiscal printout on the fiscal device.
        if (_kitchenPrinters.Count == 0)
        {
            // Uses the keyed fiscal device when the job's id is in the map, and the default device
            // otherwise; for example, an id missing from the map uses _fiscalPrinter.
            var fiscal = job.PrinterConfigId is { } id && _fiscalPrinters.TryGetValue(id, out var byId)
                ? byId : _fiscalPrinter;
            if (fiscal is not null)
            {
                _logger.LogInformation("Job {JobId} PreCheck — no kitchen printers, printing non-fiscal on fiscal device", jobId);
                return await fiscal.PrintPreCheckAsync(
                    payload.PreCheck,
                    payload.OrgProfile ?? new OrgPrintProfile(),
                    payload.Footer,
                    ct);
            }
            // With no printer of any kind, the pre-check succeeds without printing.
            _logger.LogInformation("Job {JobId} PreCheck — no printers configured, skipping", jobId);
            return PrintResult.Ok();
        }

        // Try the counter (cashier) printer first; fall back to kitchen printers if it fails.
        var primary = _kitchenPrinters[^1];

        _logger.LogInformation("Job {JobId} PreCheck — order={Order} table={Table} trying printer '{Printer}'",
            jobId, payload.PreCheck.OrderNumber, payload.PreCheck.TableName, primary.StationName);

        // The org profile is passed as-is, which may be null, unlike the fiscal path that
        // substitutes a default.
        var result = await primary.PrintPreCheckAsync(payload.PreCheck, payload.OrgProfile, payload.Footer, ct);
        if (result.Success) return result;

        // Try remaining printers in order as fallback.
        _logger.LogWarning("Job {JobId} PreCheck — '{Printer}' failed ({Error}), trying fallbacks",
            jobId, primary.StationName, result.ErrorMessage);

        foreach (var fallback in _kitchenPrinters.Where(p => p != primary))
        {
            _logger.LogInformation("Job {JobId} PreCheck — fallback printer '{Station}'", jobId, fallback.StationName);
            result = await fallback.PrintPreCheckAsync(payload.PreCheck, payload.OrgProfile, payload.Footer, ct);
            if (result.Success) return result;
            _logger.LogWarning("Job {JobId} PreCheck — '{Station}' also failed: {Error}",
                jobId, fallback.StationName, result.ErrorMessage);
        }

        return result;
    }

    private async Task<PrintResult> PrintTestAsync(Guid jobId, PrintJobPayload? payload, CancellationToken ct)
    {
        var td = payload?.TestPrint;
        // Fills in the device name from the saved config when the test data has none, changing the
        // payload object itself.
        if (td is not null && string.IsNullOrWhiteSpace(td.AgentDeviceName))
            td.AgentDeviceName = _config.Load()?.DeviceName;
        _logger.LogInformation("Job {JobId} TestPrint — printer={Name} conn={Conn}",
            jobId, td?.PrinterName ?? "?", td?.Host is not null ? $"{td.Host}:{td.Port}" : td?.ComPort ?? "?");

        // If payload carries explicit connection params, build a temporary printer from them.
        if (td is not null && !string.IsNullOrWhiteSpace(td.ConnectionType))
        {
            // When the factory cannot build a printer from the test data, routing falls through to
            // the configured printers.
            var temp = _factory.CreateFromTestData(td);
            if (temp is not null)
            {
                _logger.LogDebug("Job {JobId} TestPrint — routing to temporary printer from payload", jobId);
                return await temp.TestConnectionAsync(td, ct);
            }
        }

        // The fallback order is the default fiscal device, then the first kitchen printer.
        if (_fiscalPrinter is not null)
        {
            _logger.LogDebug("Job {JobId} TestPrint — routing to configured fiscal printer", jobId);
            return await _fiscalPrinter.TestConnectionAsync(td, ct);
        }

        if (_kitchenPrinters.Count > 0)
        {
            _logger.LogDebug("Job {JobId} TestPrint — routing to configured kitchen printer '{Station}'", jobId, _kitchenPrinters[0].StationName);
            return await _kitchenPrinters[0].TestConnectionAsync(td, ct);
        }

        _logger.LogError("Job {JobId} TestPrint — no printers configured", jobId);
        return PrintResult.Fail("No printers configured");
    }

    private PrintResult UnknownJobType(Guid jobId, string type)
    {
        _logger.LogError("Job {JobId} — unknown job type '{Type}'", jobId, type);
        // The type text goes into the failure message so the backend shows which type was
        // rejected.
        return PrintResult.Fail($"Unknown job type: {type}");
    }
}
