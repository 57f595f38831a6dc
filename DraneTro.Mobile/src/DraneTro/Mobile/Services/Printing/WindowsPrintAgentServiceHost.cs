/*
 * Runs the venue print-job poller inside the app on Windows, creating a fresh worker from the
 * service provider on every Start. While running, the worker is published through LocalPrintAgent
 * as both the kitchen printer and the PIN checker; Stop clears both and cancels the run. The
 * fields are guarded by _gate, and a Start that follows a Stop waits for the previous run to
 * finish before starting its worker, so two workers never overlap. Start while running and Stop
 * while stopped have no effect beyond clearing already-empty state.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

using DraneTro.Core.Services.Auth;
using DraneTro.Mobile.Infrastructure.Services.Printing;
using DraneTro.PrintAgent.Services;
using DraneTro.PrintAgent.Workers;

namespace DraneTro.Mobile.Services.Printing;

/// <summary>
/// Windows implementation of the venue print-agent host — runs the agent's
/// <see cref="PrintJobPollerWorker"/> in-process.
/// </summary>
public sealed class WindowsPrintAgentServiceHost : IPrintAgentServiceHost
{
    private readonly IServiceProvider _services;
    private readonly ILogger<WindowsPrintAgentServiceHost> _logger;
    private readonly Lock _gate = new();
    private CancellationTokenSource? _cts;
    private Task? _run;
    private Task? _stopping;

    public bool IsSupported => true;

    public WindowsPrintAgentServiceHost(IServiceProvider services, ILogger<WindowsPrintAgentServiceHost> logger)
    {
        _services = services;
        _logger = logger;
    }

    public void Start()
    {
        Task? previous;
        PrintJobPollerWorker worker;
        CancellationToken token;
        lock (_gate)
        {
            // A non-null _cts means a run is active, which makes a repeated Start a no-op.
            if (_cts is not null) return;
            worker = new PrintJobPollerWorker(
                _services.GetRequiredService<AgentApiClient>(),
                _services.GetRequiredService<IConfigStore>(),
                _services.GetRequiredService<DraneTro.PrintAgent.Printers.PrinterFactory>(),
                _services.GetRequiredService<DraneTro.PrintAgent.Services.IPrinterDiscovery>(),
                _services.GetRequiredService<ILoggerFactory>().CreateLogger<PrintJobPollerWorker>(),
                _services.GetRequiredService<AgentStats>());
            LocalPrintAgent.PinChecker = worker.PinChecker;
            LocalPrintAgent.KitchenPrinter = worker;
            _cts = new CancellationTokenSource();
            // The run task handed over by the last Stop is captured so the new run awaits it,
            // letting the old worker's StopAsync finish first.
            previous = _stopping;
            token = _cts.Token;
            _run = Task.Run(async () =>
            {
                if (previous is not null) await previous;
                await RunAsync(worker, token);
            });
        }
    }

    public void Stop()
    {
        CancellationTokenSource? cts;
        lock (_gate)
        {
            cts = _cts;
            _cts = null;
            _stopping = _run;
            _run = null;
            LocalPrintAgent.PinChecker = null;
            LocalPrintAgent.KitchenPrinter = null;
        }
        // Cancel runs outside the lock, so cancellation callbacks never execute while _gate is
        // held.
        cts?.Cancel();
    }

    private async Task RunAsync(PrintJobPollerWorker worker, CancellationToken ct)
    {
        try
        {
            try
            {
                await worker.StartAsync(ct);
                // After StartAsync, the run parks until the token is cancelled; the resulting
                // OperationCanceledException is swallowed as a normal stop.
                await Task.Delay(Timeout.Infinite, ct);
            }
            catch (OperationCanceledException) { }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Venue print agent stopped");
            }
        }
        finally
        {
            try
            {
                // The token is already cancelled by now, so StopAsync receives
                // CancellationToken.None, and any exception it throws is discarded so the run task
                // still completes.
                await worker.StopAsync(CancellationToken.None);
            }
            catch (Exception) { }
        }
    }
}
