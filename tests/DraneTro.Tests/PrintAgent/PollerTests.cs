using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using DraneTro.Contracts.Printer;
using DraneTro.Devices;
using DraneTro.PrintAgent.Lan;
using DraneTro.PrintAgent.Models;
using DraneTro.PrintAgent.Printers;
using DraneTro.PrintAgent.Services;
using DraneTro.PrintAgent.Workers;
using DraneTro.ServerStandIn;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;

namespace DraneTro.Tests.PrintAgent;

/// <summary>
/// The agent's PrintJobPollerWorker, joined as its service host joins it, against the server stand-in and the
/// ESC/POS sink. Its LAN server listens on the fixed port 9201, so these run one after another.
/// </summary>
public class PollerTests
{
    /// <summary>
    /// One shared kitchen ticket with a single line, quantity 1. The ESC/POS text is therefore
    /// expected to contain "1x Zurek".
    /// </summary>
    static readonly KitchenOrderData Ticket = new()
    {
        OrderNumber = 7, StationName = "Kitchen", SubmittedAt = DateTime.Now,
        Items = [new() { Name = "Zurek", Quantity = 1 }],
    };

    [Fact]
    public async Task The_poller_claims_a_pending_kitchen_job_prints_it_and_marks_it_complete()
    {
        await using var sink = new EscPosSink();
        await using var agent = await AgentAtVenue.StartAsync(sink.Port);
        var job = PrintRoutes.Enqueue(agent.State, agent.Org, PrintJobType.KitchenOrder, null, null, new { kitchenOrder = Ticket });

        var status = await agent.StartAndWaitAsync(job);

        Assert.Equal(PrintJobStatus.Completed, status);
        // The sink receives the bytes on its own thread, so this waits up to 5 s for them to
        // arrive.
        Assert.True(sink.Jobs.TryTake(out var printed, TimeSpan.FromSeconds(5)));
        Assert.Contains("1x Zurek", EscPosSink.TextOf(printed));
        // The fake store still holds a non-empty agent key after the run. This shows the worker
        // neither cleared it nor saved keyless settings.
        Assert.True(agent.IsConfigured());
    }

    [Fact]
    public async Task A_job_whose_printer_is_unreachable_is_marked_failed()
    {
        // Binding to port 0 gets a free port from the OS. Stopping the listener straight away
        // leaves nothing listening there, so the agent's connection is refused.
        var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        var port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        await using var agent = await AgentAtVenue.StartAsync(port);
        var job = PrintRoutes.Enqueue(agent.State, agent.Org, PrintJobType.KitchenOrder, null, null, new { kitchenOrder = Ticket });

        var status = await agent.StartAndWaitAsync(job);

        Assert.Equal(PrintJobStatus.Failed, status);
        lock (agent.State.Gate) Assert.Contains($"127.0.0.1:{port}", job.Dto.ErrorMessage);
    }

    [Fact]
    public async Task Fiscal_jobs_for_a_novitus_printer_reach_it_and_are_marked_complete()
    {
        await using var peer = new NovitusPeer();
        // Port 0 only fills in the kitchen printers. No ESC/POS sink is used here, because the
        // fiscal printer is moved to the Novitus peer just below.
        await using var agent = await AgentAtVenue.StartAsync(0);
        lock (agent.State.Gate)
            foreach (var printer in (JsonArray)agent.State.Store[State.Key(agent.Org, "/api/printers")])
                if ((string?)printer!["role"] == "Fiscal") (printer["fiscalVendor"], printer["port"]) = ("Novitus", peer.Port);
        var fiscalId = PrintRoutes.FiscalPrinters(agent.State, agent.Org)[0].Id;
        var receipt = PrintRoutes.Enqueue(agent.State, agent.Org, PrintJobType.FiscalReceipt, null, fiscalId, new
        {
            fiscalReceipt = new FiscalReceiptData
            {
                OrderNumber = 17, Total = 62m, SubTotal = 62m, CashierName = "Anna", Payments = [new() { Method = "Card", Amount = 62m }],
                Items = [new() { Name = "Zurek", VatCategory = 0, UnitPrice = 12m, Quantity = 1, Total = 12m }, // 23 %
                         new() { Name = "Pierogi", VatCategory = 1, UnitPrice = 25m, Quantity = 2, Total = 50m }], // 8 %
            },
        });
        // The daily report is enqueued after the receipt, on the same fiscal printer.
        var report = PrintRoutes.Enqueue(agent.State, agent.Org, PrintJobType.DailyReport, null, fiscalId, new { fiscalDailyReport = new FiscalDailyReportData() });

        // Only the later report is awaited. The receipt is checked afterward, so it is expected to
        // be finished by the time the report completes.
        Assert.Equal(PrintJobStatus.Completed, await agent.StartAndWaitAsync(report));
        lock (agent.State.Gate) Assert.Equal(PrintJobStatus.Completed, receipt.Dto.Status);
        // The peer records documents in arrival order, so the sale comes out first and the daily
        // report second.
        Assert.True(peer.Documents.TryTake(out var sale, TimeSpan.FromSeconds(5)));
        // VatCategory 0 is sent with stawka "A" and VatCategory 1 with stawka "B". Quantities go
        // out with two decimals, so quantity 1 becomes "1.00".
        Assert.Contains("<pozycja nazwa=\"Zurek\" ilosc=\"1.00\" jednostka=\"szt.\" stawka=\"A\"", sale);
        Assert.Contains("<pozycja nazwa=\"Pierogi\" ilosc=\"2.00\" jednostka=\"szt.\" stawka=\"B\"", sale);
        Assert.True(peer.Documents.TryTake(out var daily, TimeSpan.FromSeconds(5)));
        Assert.Equal("<pakiet><raport typ=\"dobowy\"></raport></pakiet>", daily);
    }

    [Fact]
    public async Task A_kitchen_print_from_another_device_reaches_the_printer_over_the_lan()
    {
        await using var sink = new EscPosSink();
        await using var agent = await AgentAtVenue.StartAsync(sink.Port);
        // No job is enqueued here. The worker is started only to wait until PinChecker.HasList is
        // true, before any LAN request is sent.
        await agent.StartAndWaitAsync(() => agent.Worker!.PinChecker.HasList);

        var reply = await LanPinClient.PrintKitchenAsync(agent.Org.VenueKey, [new IPEndPoint(IPAddress.Loopback, LanPinProtocol.TcpPort)],
            false, "tablet-1", "order-7", [Ticket]);

        Assert.True(reply!.Printed);
        // An empty FailedStations list means the only ticket's station printed.
        Assert.Empty(reply.FailedStations);
        Assert.True(sink.Jobs.TryTake(out var printed, TimeSpan.FromSeconds(5)));
        Assert.Contains("1x Zurek", EscPosSink.TextOf(printed));
    }

    /// <summary>The server stand-in with its kitchen printer at the given loopback port, and the agent's worker.</summary>
    sealed class AgentAtVenue : IConfigStore, IPrinterDiscovery, IAsyncDisposable
    {
        readonly WebApplication _server;
        readonly CancellationTokenSource _stop = new();
        AgentSettings _settings;
        public PrintJobPollerWorker? Worker;
        public State State => _server.Services.GetRequiredService<State>();
        public Org Org => State.Orgs[0];

        AgentAtVenue(WebApplication server, string url)
        {
            _server = server;
            _settings = new AgentSettings { BackendUrl = url, AgentKey = Org.AgentKey, DeviceName = "Kitchen PC" };
        }

        public static async Task<AgentAtVenue> StartAsync(int kitchenPort)
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var url = $"http://127.0.0.1:{((IPEndPoint)free.LocalEndpoint).Port}";
            free.Stop();
            var agent = new AgentAtVenue(await StandIn.StartAsync(url), url);
            // Every "Kitchen" printer record is pointed at the given loopback port before the
            // worker first reads the printer list.
            lock (agent.State.Gate)
                foreach (var printer in (JsonArray)agent.State.Store[State.Key(agent.Org, "/api/printers")])
                    if ((string?)printer!["role"] == "Kitchen") printer["port"] = kitchenPort;
            return agent;
        }

        /// <summary>Starts the worker and waits until the job is completed or failed.</summary>
        public async Task<PrintJobStatus> StartAndWaitAsync(Job job)
        {
            await StartAndWaitAsync(() => { lock (State.Gate) return job.Dto.Status is PrintJobStatus.Completed or PrintJobStatus.Failed; });
            lock (State.Gate) return job.Dto.Status;
        }

        /// <summary>Starts the worker and waits (20 s at most) until the condition holds.</summary>
        public async Task StartAndWaitAsync(Func<bool> until)
        {
            // A new worker is built on every call and replaces Worker. Its store and discovery are
            // this object.
            Worker = new PrintJobPollerWorker(new AgentApiClient(new HttpClient(), NullLogger<AgentApiClient>.Instance), this,
                new PrinterFactory(NullLoggerFactory.Instance), this, NullLogger<PrintJobPollerWorker>.Instance, new AgentStats());
            await Worker.StartAsync(_stop.Token);
            // Polls every 100 ms, up to 200 times, so 20 s at most. On timeout it returns quietly
            // and the caller's assertions report the failure.
            for (var waited = 0; waited < 200 && !until(); waited++) await Task.Delay(100);
        }

        public string ConfigFilePath => "(memory)";
        public AgentSettings Load() => _settings;
        public void Save(AgentSettings settings) => _settings = settings;
        /// <summary>
        /// Configured means only that the stored agent key is non-empty.
        /// </summary>
        public bool IsConfigured() => _settings.AgentKey.Length > 0;
        public void Clear() => _settings = new AgentSettings();

        /// <summary>
        /// Discovery reports empty lists and a null last entry, so nothing found is added to the
        /// printers.
        /// </summary>
        public Task<DiscoveryResult> ScanAsync(CancellationToken ct) => Task.FromResult(new DiscoveryResult([], [], [], [], null));

        public async ValueTask DisposeAsync()
        {
            // The worker is stopped first so it stops polling before the server it calls is
            // disposed.
            if (Worker is not null) await Worker.StopAsync(CancellationToken.None);
            _stop.Dispose();
            await _server.DisposeAsync();
        }
    }
}
