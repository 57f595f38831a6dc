using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.Logging;

namespace DraneTro.PrintAgent.Lan;

/// <summary>
/// The agent's half of <see cref="LanPinClient"/>: answers PIN checks, pings and offline
/// kitchen prints on TCP, one sealed request per connection, and discovery datagrams on UDP.
/// Frames are keyed from the venue key of the downloaded staff list; a frame that can't be
/// opened, is stale or replays an earlier request gets no reply at all.
/// </summary>
public sealed class LanPinServer(
    OfflinePinChecker checker,
    ILogger logger,
    int tcpPort = LanPinProtocol.TcpPort,
    int discoveryPort = LanPinProtocol.DiscoveryPort,
    Func<string?>? agentName = null,
    IOfflineKitchenPrinter? kitchenPrinter = null) : IAsyncDisposable
{
    private readonly CancellationTokenSource _stop = new();
    private readonly Dictionary<string, DateTime> _seenIds = new(StringComparer.Ordinal);
    private TcpListener? _listener;
    private UdpClient? _udp;
    private Task _tcpLoop = Task.CompletedTask;
    private Task _udpLoop = Task.CompletedTask;

    /// <summary>The TCP port being listened on; null when not listening.</summary>
    public int? ListeningPort { get; private set; }

    public void Start()
    {
        if (_listener is not null) return;
        try
        {
            var listener = new TcpListener(IPAddress.Any, tcpPort);
            listener.Start();
            _listener = listener;
            ListeningPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            _tcpLoop = AcceptLoopAsync(listener, _stop.Token);
            logger.LogInformation("LAN PIN server listening on TCP {Port}", ListeningPort);
        }
        catch (SocketException ex)
        {
            logger.LogWarning(ex, "LAN PIN server could not listen on TCP {Port} — LAN sign-in disabled", tcpPort);
            return;
        }

        try
        {
            _udp = new UdpClient(new IPEndPoint(IPAddress.Any, discoveryPort)) { EnableBroadcast = true };
            _udpLoop = DiscoveryLoopAsync(_udp, _stop.Token);
        }
        catch (SocketException ex)
        {
            logger.LogWarning(ex, "LAN discovery could not listen on UDP {Port} — remembered addresses only", discoveryPort);
        }
    }

    private async Task AcceptLoopAsync(TcpListener listener, CancellationToken ct)
    {
        while (!ct.IsCancellationRequested)
        {
            TcpClient client;
            try { client = await listener.AcceptTcpClientAsync(ct); }
            catch (Exception ex) when (ex is OperationCanceledException or SocketException or ObjectDisposedException) { return; }
            _ = HandleAsync(client, ct);
        }
    }

    private async Task HandleAsync(TcpClient client, CancellationToken ct)
    {
        using var _ = client;
        using var timeout = CancellationTokenSource.CreateLinkedTokenSource(ct);
        timeout.CancelAfter(LanPinClient.PrintReplyTimeout);
        try
        {
            var stream = client.GetStream();
            var frame = await LanPinProtocol.ReadFrameAsync(stream, timeout.Token);
            if (frame is null) return;
            var reply = await AnswerAsync(frame, timeout.Token);
            if (reply is not null)
                await LanPinProtocol.WriteFrameAsync(stream, reply, timeout.Token);
        }
        catch (Exception ex) when (ex is IOException or SocketException or OperationCanceledException or ObjectDisposedException)
        {
            logger.LogDebug(ex, "LAN connection ended early");
        }
    }

    /// <summary>The sealed reply to one request frame, or null when the frame is dropped.</summary>
    private async Task<byte[]?> AnswerAsync(byte[] frame, CancellationToken ct)
    {
        var key = LanPinProtocol.DeriveKey(checker.VenueKey);
        if (key is null) return Drop(LanDropReason.NoList);
        var kind = frame.Length > 1 ? (LanMessageKind)frame[1] : default;
        var now = DateTime.UtcNow;

        switch (kind)
        {
            case LanMessageKind.PingRequest:
            {
                var request = LanPinProtocol.Open<LanPingRequest>(key, kind, frame);
                if (Refused(request, request?.SentAt, request?.Id, now)) return null;
                var name = agentName?.Invoke();
                return LanPinProtocol.Seal(key, LanMessageKind.PingResponse, new LanPingResponse(
                    request!.Id, string.IsNullOrWhiteSpace(name) ? Environment.MachineName : name,
                    checker.HasList, checker.CanSignInNow(now)));
            }
            case LanMessageKind.PinCheckRequest:
            {
                var request = LanPinProtocol.Open<LanPinCheckRequest>(key, kind, frame);
                if (Refused(request, request?.SentAt, request?.Id, now)) return null;
                var result = checker.Check(request!.StaffId, request.Pin, now);
                logger.LogInformation("LAN PIN check for staff {StaffId} from device {DeviceId}: {Outcome}",
                    request.StaffId, request.DeviceId, result.Outcome);
                return LanPinProtocol.Seal(key, LanMessageKind.PinCheckResponse, new LanPinCheckResponse(
                    request.Id, result.Outcome, result.AttemptsRemaining, result.User, result.ExpiresAt));
            }
            case LanMessageKind.KitchenPrintRequest:
            {
                var request = LanPinProtocol.Open<LanKitchenPrintRequest>(key, kind, frame);
                if (Refused(request, request?.SentAt, request?.Id, now)) return null;
                var tickets = request!.Tickets ?? [];
                var result = kitchenPrinter is null
                    ? OfflineKitchenPrintResult.Failed(tickets.Select(t => KitchenStations.Label(t.StationName!)))
                    : await kitchenPrinter.PrintOfflineKitchenAsync(request.OrderKey, tickets, ct);
                return LanPinProtocol.Seal(key, LanMessageKind.KitchenPrintResponse,
                    new LanKitchenPrintResponse(request.Id, result.Printed, result.FailedStations));
            }
            default:
                return Drop(LanDropReason.Unreadable);
        }
    }

    /// <summary>True (and logged) when the request is unreadable, stale or already seen.</summary>
    private bool Refused(object? request, long? sentAt, string? id, DateTime now)
    {
        if (request is null || sentAt is null || string.IsNullOrEmpty(id)) return Drop(LanDropReason.Unreadable) is null;
        if (!LanPinProtocol.IsFresh(sentAt.Value, now)) return Drop(LanDropReason.Stale) is null;
        lock (_seenIds)
        {
            // An id is remembered for two replay windows, past which IsFresh refuses it anyway.
            foreach (var old in _seenIds.Where(kv => now - kv.Value > 2 * LanPinProtocol.MaxClockSkew).Select(kv => kv.Key).ToList())
                _seenIds.Remove(old);
            if (!_seenIds.TryAdd(id, now)) return Drop(LanDropReason.Replayed) is null;
        }
        return false;
    }

    private byte[]? Drop(LanDropReason reason)
    {
        logger.LogDebug("LAN frame dropped: {Reason}", reason);
        return null;
    }

    private async Task DiscoveryLoopAsync(UdpClient udp, CancellationToken ct)
    {
        while (!ct.IsCancellationRequested)
        {
            UdpReceiveResult received;
            try { received = await udp.ReceiveAsync(ct); }
            catch (Exception ex) when (ex is OperationCanceledException or ObjectDisposedException) { return; }
            catch (SocketException) { continue; }

            var key = LanPinProtocol.DeriveKey(checker.VenueKey);
            if (key is null || ListeningPort is not { } port) continue;
            var request = LanPinProtocol.Open<LanDiscoverRequest>(key, LanMessageKind.DiscoverRequest, received.Buffer);
            if (request is null || !LanPinProtocol.IsFresh(request.SentAt, DateTime.UtcNow)) continue;

            var reply = LanPinProtocol.Seal(key, LanMessageKind.DiscoverResponse, new LanDiscoverResponse(request.Id, port));
            try { await udp.SendAsync(reply, received.RemoteEndPoint, ct); }
            catch (SocketException ex) { logger.LogDebug(ex, "LAN discovery reply failed"); }
        }
    }

    public async ValueTask DisposeAsync()
    {
        _stop.Cancel();
        _listener?.Stop();
        _udp?.Dispose();
        ListeningPort = null;
        try { await Task.WhenAll(_tcpLoop, _udpLoop); } catch (Exception) { /* loops end on cancel */ }
        _stop.Dispose();
    }
}
