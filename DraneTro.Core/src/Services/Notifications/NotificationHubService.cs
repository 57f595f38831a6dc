using Microsoft.AspNetCore.SignalR.Client;
using DraneTro.Contracts.Notifications;
using DraneTro.Lib.Services;

namespace DraneTro.Core.Services.Notifications;

/// <summary>
/// SignalR client for `/hubs/notifications`. Connects with the JWT as an access_token query param; surfaces
/// <see cref="NotificationReceived"/> / <see cref="NotificationRemoved"/> and <see cref="CountRefreshRequested"/>
/// so any page can hook in without re-implementing the plumbing.
/// Connect is idempotent (guarded by a semaphore) so re-entry on reconnect / login is fine.
/// </summary>
public class NotificationHubService
{
    private readonly ITokenProvider _tokenProvider;
    private readonly IConfigService _configService;
    private readonly SemaphoreSlim _gate = new(1, 1);
    private HubConnection? _connection;
    private string? _connectedWithToken;
    private Task<int?>? _countInFlight;
    private readonly object _countLock = new();
    private const string JoinUserGroupMethod = "JoinUserGroup";

    public event Action<NotificationDto>? NotificationReceived;
    public event Action<Guid>? NotificationRemoved;
    public event Action? CountRefreshRequested;

    /// Raises <see cref="NotificationRemoved"/> locally, e.g. when the user reads a notification, so the bell's
    /// count falls right away.
    public void FireRemoved(Guid id) => NotificationRemoved?.Invoke(id);

    /// <summary>
    /// <paramref name="fetch"/> at most once at a time, so simultaneous callers don't issue identical count requests.
    ///
    /// Concurrent callers share one call; it ends when it resolves or faults, after which the next call issues
    /// fresh — so a shared count never outlives its request.
    /// </summary>
    public Task<int?> GetCountAsync(Func<Task<int?>> fetch)
    {
        // Reading and setting the shared task under the same lock as the reset keeps two callers
        // from starting two fetches.
        lock (_countLock)
            return _countInFlight ??= Share();

        async Task<int?> Share()
        {
            // Yield makes Share return before fetch runs, so _countInFlight is assigned before the
            // finally can clear it, even if fetch completes synchronously.
            await Task.Yield();
            try { return await fetch(); }
            finally { lock (_countLock) _countInFlight = null; }
        }
    }

    public NotificationHubService(ITokenProvider tokenProvider, IConfigService configService)
    {
        _tokenProvider = tokenProvider;
        _configService = configService;
    }

    public bool IsConnected => _connection?.State == HubConnectionState.Connected;

    public async Task EnsureConnectedAsync()
    {
        // A missing token becomes empty, so a later real token differs and forces a reconnect.
        var token = _tokenProvider.GetAccessToken() ?? "";
        await _gate.WaitAsync();
        try
        {
            // A connection that is reconnecting counts as live; only a changed token or a full
            // disconnect rebuilds it.
            if (_connection is not null && _connection.State != HubConnectionState.Disconnected
                && _connectedWithToken == token)
                return;

            // Runs under the gate, so the old connection is stopped before a new one replaces it.
            await TearDownAsync();

            var url = _configService.BaseUrl + "/hubs/notifications?access_token=" + Uri.EscapeDataString(token);
            var connection = new HubConnectionBuilder()
                .WithUrl(url)
                .WithAutomaticReconnect()
                .Build();

            // Bind every listener before awaiting StartAsync.
            connection.On<NotificationDto>("NotificationReceived", n => NotificationReceived?.Invoke(n));
            connection.On<Guid>("NotificationRemoved", id => NotificationRemoved?.Invoke(id));
            connection.Reconnected += async _ =>
            {
                // Re-register the per-user group so the server keeps targeting this connection on the new id.
                try { await connection.InvokeAsync(JoinUserGroupMethod); } catch { }
                // Changes made while disconnected aren't pushed again, so ask for a fresh count.
                CountRefreshRequested?.Invoke();
            };

            try
            {
                await connection.StartAsync();
                await connection.InvokeAsync(JoinUserGroupMethod);
                // Stored only after StartAsync and the group join both succeed; on failure the
                // fields stay null from the teardown, so the next call retries.
                _connection = connection;
                _connectedWithToken = token;
            }
            catch
            {
                // Connection is discarded; start and dispose errors are swallowed.
                try { await connection.DisposeAsync(); } catch { }
            }
        }
        finally
        {
            _gate.Release();
        }
    }

    public async Task DisconnectAsync()
    {
        await _gate.WaitAsync();
        try { await TearDownAsync(); }
        finally { _gate.Release(); }
    }

    private async Task TearDownAsync()
    {
        var connection = _connection;
        // Fields are cleared before awaiting stop, so IsConnected reports false during teardown.
        _connection = null;
        _connectedWithToken = null;
        if (connection is null) return;
        try { await connection.StopAsync(); } catch { }
        try { await connection.DisposeAsync(); } catch { }
    }
}
