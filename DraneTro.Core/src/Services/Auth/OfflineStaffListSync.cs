using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DraneTro.Api.Services;
using DraneTro.Contracts.Printer;
using DraneTro.Core.Services.Profile;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Services;

namespace DraneTro.Core.Services.Auth;

/// <summary>
/// Keeps the offline staff list fresh (hours, PIN changes, new staff) and
/// uploads the PIN attempts done offline for the admin's security log.
/// Periodic and best effort, a missed round is retried on the next one.
/// </summary>
[ExcludeFromCodeCoverage]
[Register(AppMode.Singleton)]
public sealed class OfflineStaffListSync(
    OfflineStaffList staffList,
    AgentPinConnection agentConnection,
    IProfileService profile,
    ITokenProvider tokens,
    IAuthenticationService auth,
    ILogger<OfflineStaffListSync> logger)
{
    /// <summary>
    /// Five minutes between rounds, counted from the end of one round to the start of the next, so
    /// a slow round pushes the schedule back.
    /// </summary>
    public static readonly TimeSpan Interval = TimeSpan.FromMinutes(5);

    /// <summary>
    /// Lets only one round run at a time, so the immediate round from an extra Start cannot
    /// interleave with the loop's own round over the same reports.
    /// </summary>
    private readonly SemaphoreSlim _gate = new(1, 1);
    private CancellationTokenSource? _loop;

    /// <summary>
    /// Starts the background loop. An extra start just triggers an
    /// immediate round instead.
    /// </summary>
    public void Start()
    {
        // A live loop is only poked here. Starting a second loop would leave the first one's
        // source unreachable, and Stop could no longer cancel it.
        if (_loop is not null && !_loop.IsCancellationRequested)
        {
            Task.Run(SyncNowAsync).Forget();
            return;
        }

        _loop = new CancellationTokenSource();
        var ct = _loop.Token;
        Task.Run(async () =>
        {
            while (!ct.IsCancellationRequested)
            {
                await SyncNowAsync();
                try
                {
                    // Cancellation wakes the delay at once, so Stop ends the loop without waiting
                    // out the interval.
                    await Task.Delay(Interval, ct);
                }
                catch (OperationCanceledException)
                {
                    break;
                }
            }
        }, ct).Forget();
    }

    /// <summary>
    /// Stops the background loop (logout).
    /// </summary>
    public void Stop()
    {
        _loop?.Cancel();
        // Clearing the field lets the next Start build a fresh loop instead of only poking a
        // cancelled one.
        _loop = null;
    }

    /// <summary>
    /// One round: upload the logged attempts, then replace the list.
    /// Needs an online session, not an offline staff sign-in (no drain
    /// from there).
    /// </summary>
    public async Task SyncNowAsync()
    {
        // Without a refresh token the API calls cannot renew the session, so the round does
        // nothing. Logged attempts stay on the device for a later round.
        if (!profile.IsLoggedIn
            || auth.IsSignedInFromOfflineList
            || string.IsNullOrEmpty(tokens.GetRefreshToken()))
        {
            return;
        }

        var organization = profile.OrganizationSlug;
        if (string.IsNullOrWhiteSpace(organization)) return;

        // This waits after the early returns, so a skipped round never holds the gate. The finally
        // block always releases it once it is taken.
        await _gate.WaitAsync();
        IServiceScope? scope = null;
        try
        {
            (var devices, scope) = DependencyResolver.GetServiceWithScope<DeviceService>();

            // Reports are taken out of the list before the upload. Any failure after this point
            // has to put them back, or they are lost.
            var reports = await staffList.TakeReportsAsync(organization);
            if (reports.Count > 0)
            {
                var uploaded = false;
                try
                {
                    var report = await devices.ReportOfflinePinAttemptsAsync(
                        new Contracts.Identity.ReportOfflinePinAttemptsRequest(reports));
                    uploaded = report.IsSuccess;
                }
                catch
                {
                    await staffList.RestoreReportsAsync(reports);
                    throw;
                }
                // Failed uploads go back for the next round, whether the call fails or throws.
                if (!uploaded) await staffList.RestoreReportsAsync(reports);
            }

            // The agents' addresses ride along.
            var agents = await FetchAgentEndpointsAsync();

            // The endpoints are fetched first and stay null on any failure, so a missing printer
            // service never blocks the list refresh.
            var result = await devices.GetOfflineStaffListAsync();
            if (result is not null && result.IsSuccess && result.Data is not null)
            {
                // The list is replaced only on a successful call with data. Other results fall
                // through to the branches below.
                await staffList.ReplaceAsync(result.Data, DateTime.UtcNow, organization);
                logger.LogInformation(
                    "Offline staff list synced: {Count} kept on this device ({Mode})",
                    result.Data.Entries.Count,
                    result.Data.OwnEntryOnly ? "own entry, print agent has the rest" : "everyone");
                await agentConnection.UpdateAsync(organization, result.Data.VenueKey, agents, result.Data.OwnEntryOnly);
            }
            else if (result.ErrorCode == DraneTro.Contracts.Common.ErrorCode.OfflineSignInNotEnabled)
            {
                // Setting turned off since we downloaded, the device drops the
                // list.
                await staffList.ClearAsync();
            }
            else
            {
                // On an ordinary failure the list already on the device is kept. Only a
                // FeatureDisabled answer clears it.
                await staffList.RecordSyncFailureAsync();
                logger.LogWarning("Offline staff list sync failed: {Error}. Keeping the last list",
                    result.ErrorMessage);
            }
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Offline staff list sync failed");
        }
        finally
        {
            scope?.Dispose();
            _gate.Release();
        }
    }

    /// <summary>
    /// Best effort. Returns null on an unsuccessful result or any exception, and the scope is
    /// disposed either way.
    /// </summary>
    private async Task<List<AgentLanEndpointDto>?> FetchAgentEndpointsAsync()
    {
        try
        {
            (var printers, var scope) = DependencyResolver.GetServiceWithScope<PrinterService>();
            using (scope)
            {
                var result = await printers.GetAgentLanEndpointsAsync();
                return result is not null && result.IsSuccess ? result.Data : null;
            }
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "Could not read the print agents' addresses");
            return null;
        }
    }
}
