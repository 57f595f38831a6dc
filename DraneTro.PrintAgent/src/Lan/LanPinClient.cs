using System.Net;
using System.Net.Sockets;
using DraneTro.PrintAgent.Models;

namespace DraneTro.PrintAgent.Lan;

/// <summary>
/// Contacts peer agents on the local network from the venue key: remembered
/// endpoints first, then, if allowed, those found by broadcast. Pure
/// transport: the callers decide what to do when nobody answers.
///
/// <para><b>One request per connection.</b> Every operation here is one
/// short-lived exchange over its own TCP connection.</para>
/// </summary>
public static class LanPinClient
{
    private const int DiscoveryPort = 9202;

    public static readonly TimeSpan ConnectTimeout = TimeSpan.FromMilliseconds(1500);

    /// <summary>
    /// How long a peer may spend answering once connected.
    /// </summary>
    public static readonly TimeSpan ReplyTimeout = TimeSpan.FromSeconds(3);

    public static readonly TimeSpan DiscoveryTimeout = TimeSpan.FromMilliseconds(1500);

    /// <summary>
    /// Longer than a check, because a kitchen print's reply waits on the printing.
    /// </summary>
    public static readonly TimeSpan PrintReplyTimeout = TimeSpan.FromSeconds(25);

    /// <param name="venueKey">The venue key the message key is derived from.</param>
    /// <param name="knownEndpoints">Remembered endpoints, tried first and in order.</param>
    /// <param name="allowBroadcast">Discover by broadcast once the remembered ones fail.</param>
    /// <param name="deviceId">This agent's own device, named in the request.</param>
    /// <param name="staffId">The staff id being checked.</param>
    /// <param name="pin">What was typed.</param>
    /// <param name="answeredBy">Told which endpoint answered.</param>
    /// <param name="skip">Endpoints not to ask.</param>
    public static async Task<LanPinCheckResponse?> CheckAsync(
        string venueKey,
        IReadOnlyList<IPEndPoint> knownEndpoints,
        bool allowBroadcast,
        string deviceId,
        string staffId,
        string pin,
        Action<IPEndPoint>? answeredBy = null,
        CancellationToken ct = default,
        Func<IPEndPoint, bool>? skip = null)
    {
        var answer = await FirstAnswerAsync(venueKey, knownEndpoints, allowBroadcast, skip,
            async (key, endpoint, token) =>
            {
                // A new id is made for every endpoint asked, so each exchange accepts only the
                // reply to its own request.
                var request = new LanPinCheckRequest(
                    DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                    LanPinProtocol.NewId(),
                    deviceId,
                    staffId,
                    pin);

                return await ExchangeAsync<LanPinCheckRequest, LanPinCheckResponse>(
                    key, endpoint,
                    LanMessageKind.PinCheckRequest, request,
                    LanMessageKind.PinCheckResponse,
                    answers: r => r.Id == request.Id,
                    token);
            },
            ct);

        if (answer is not { } found)
        {
            return null;
        }

        // Reported only on success, so callers can remember the endpoint that answered.
        answeredBy?.Invoke(found.Endpoint);
        return found.Response;
    }

    /// <summary>
    /// Asks for a sign of life, returning the first peer that answers and its reply.
    /// </summary>
    public static Task<(IPEndPoint Endpoint, LanPingResponse Response)?> PingAsync(
        string venueKey,
        IReadOnlyList<IPEndPoint> knownEndpoints,
        bool allowBroadcast,
        CancellationToken ct = default,
        Func<IPEndPoint, bool>? skip = null) =>
        FirstAnswerAsync(venueKey, knownEndpoints, allowBroadcast, skip,
            async (key, endpoint, token) =>
            {
                var request = new LanPingRequest(
                    DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                    LanPinProtocol.NewId());

                return await ExchangeAsync<LanPingRequest, LanPingResponse>(
                    key, endpoint,
                    LanMessageKind.PingRequest, request,
                    LanMessageKind.PingResponse,
                    answers: r => r.Id == request.Id,
                    token);
            },
            ct);

    /// <summary>
    /// Sends kitchen tickets to the first peer that answers for them.
    /// </summary>
    public static async Task<LanKitchenPrintResponse?> PrintKitchenAsync(
        string venueKey,
        IReadOnlyList<IPEndPoint> knownEndpoints,
        bool allowBroadcast,
        string deviceId,
        string orderKey,
        IReadOnlyList<KitchenOrderData> tickets,
        Action<IPEndPoint>? answeredBy = null,
        CancellationToken ct = default,
        Func<IPEndPoint, bool>? skip = null)
    {
        var answer = await FirstAnswerAsync(venueKey, knownEndpoints, allowBroadcast, skip,
            async (key, endpoint, token) =>
            {
                var request = new LanKitchenPrintRequest(
                    DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                    LanPinProtocol.NewId(),
                    deviceId,
                    orderKey,
                    tickets);

                return await ExchangeAsync<LanKitchenPrintRequest, LanKitchenPrintResponse>(
                    key, endpoint,
                    LanMessageKind.KitchenPrintRequest, request,
                    LanMessageKind.KitchenPrintResponse,
                    answers: r => r.Id == request.Id,
                    token,
                    // The print waits on the printing — see PrintReplyTimeout.
                    replyTimeout: PrintReplyTimeout);
            },
            ct);

        if (answer is not { } found)
        {
            return null;
        }

        answeredBy?.Invoke(found.Endpoint);
        return found.Response;
    }

    /// <summary>
    /// Asks the remembered endpoints in order, then (if allowed) the discovered
    /// ones not already remembered, and returns the first that answers.
    /// </summary>
    private static async Task<(IPEndPoint Endpoint, TResponse Response)?> FirstAnswerAsync<TResponse>(
        string venueKey,
        IReadOnlyList<IPEndPoint> knownEndpoints,
        bool allowBroadcast,
        Func<IPEndPoint, bool>? skip,
        Func<byte[], IPEndPoint, CancellationToken, Task<TResponse?>> ask,
        CancellationToken ct)
        where TResponse : class
    {
        // Without a usable key nothing can be sealed, so no peer is contacted and the result is
        // the same as nobody answering.
        var key = LanPinProtocol.DeriveKey(venueKey);
        if (key is null)
        {
            return null;
        }

        // Remembered endpoints are asked one at a time and in order; each can take up to the
        // connect timeout plus the reply timeout before the next is tried.
        foreach (var endpoint in knownEndpoints)
        {
            if (skip?.Invoke(endpoint) == true)
            {
                continue;
            }

            if (await ask(key, endpoint, ct) is { } response)
            {
                return (endpoint, response);
            }
        }

        if (!allowBroadcast)
        {
            return null;
        }

        // Discovery runs only after every remembered endpoint has failed, and costs about
        // DiscoveryTimeout even when peers answer early.
        foreach (var endpoint in await DiscoverAsync(key, ct))
        {
            // Remembered endpoints were already asked above, so asking them again would only
            // repeat the wait.
            if (knownEndpoints.Contains(endpoint) || skip?.Invoke(endpoint) == true)
            {
                continue;
            }

            if (await ask(key, endpoint, ct) is { } response)
            {
                return (endpoint, response);
            }
        }

        return null;
    }

    /// <summary>
    /// One sealed request and its reply over a fresh TCP connection. Returns
    /// null when the peer cannot be reached, times out, or answers something
    /// else; the caller's own cancellation still throws.
    /// </summary>
    private static async Task<TResponse?> ExchangeAsync<TRequest, TResponse>(
        byte[] key,
        IPEndPoint endpoint,
        LanMessageKind requestKind,
        TRequest request,
        LanMessageKind responseKind,
        Func<TResponse, bool> answers,
        CancellationToken ct,
        TimeSpan? replyTimeout = null)
        where TResponse : class
    {
        using var client = new TcpClient();
        try
        {
            // The connect budget is separate from the reply budget, so a slow connect does not eat
            // into the time allowed for the answer.
            using (var connect = CancellationTokenSource.CreateLinkedTokenSource(ct))
            {
                connect.CancelAfter(ConnectTimeout);
                await client.ConnectAsync(endpoint, connect.Token);
            }

            // The reply timer starts only once connected and covers both writing the request and
            // reading the reply.
            using var reply = CancellationTokenSource.CreateLinkedTokenSource(ct);
            reply.CancelAfter(replyTimeout ?? ReplyTimeout);

            var stream = client.GetStream();
            await LanPinProtocol.WriteFrameAsync(stream, LanPinProtocol.Seal(key, requestKind, request), reply.Token);

            var frame = await LanPinProtocol.ReadFrameAsync(stream, reply.Token);
            if (frame is null)
            {
                return null;
            }

            var response = LanPinProtocol.Open<TResponse>(key, responseKind, frame);
            // A reply that opens correctly but carries another request's id is treated as no
            // answer, so a stale or crossed reply is never returned.
            return response is not null && answers(response) ? response : null;
        }
        catch (Exception ex) when (ex is SocketException or IOException or OperationCanceledException)
        {
            // A timeout or network fault on one peer yields null so the next endpoint is tried;
            // only the caller's own cancellation propagates.
            if (ct.IsCancellationRequested)
            {
                throw;
            }

            return null;
        }
    }

    /// <summary>
    /// Broadcasts a sealed discovery request and collects the endpoints of the
    /// peers that answer it within <see cref="DiscoveryTimeout"/>.
    /// </summary>
    public static async Task<IReadOnlyList<IPEndPoint>> DiscoverAsync(byte[] key, CancellationToken ct = default)
    {
        var found = new List<IPEndPoint>();
        try
        {
            using var udp = new UdpClient(AddressFamily.InterNetwork) { EnableBroadcast = true };

            var request = new LanDiscoverRequest(
                DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                LanPinProtocol.NewId());
            var sealedRequest = LanPinProtocol.Seal(key, LanMessageKind.DiscoverRequest, request);

            // The limited broadcast address is always sent to, plus each local network's directed
            // broadcast; the set stops an address being sent to twice.
            var targets = new HashSet<IPAddress> { IPAddress.Broadcast };
            foreach (var address in LocalNetwork.BroadcastAddresses())
            {
                targets.Add(address);
            }

            foreach (var target in targets)
            {
                await udp.SendAsync(sealedRequest, new IPEndPoint(target, DiscoveryPort), ct);
            }

            using var window = CancellationTokenSource.CreateLinkedTokenSource(ct);
            window.CancelAfter(DiscoveryTimeout);

            // Replies are collected until the window closes, not until the first one, so every
            // peer that answers in time is found.
            while (!window.IsCancellationRequested)
            {
                UdpReceiveResult received;
                try
                {
                    received = await udp.ReceiveAsync(window.Token);
                }
                catch (OperationCanceledException)
                {
                    break;
                }

                var response = LanPinProtocol.Open<LanDiscoverResponse>(key, LanMessageKind.DiscoverResponse, received.Buffer);
                // Replies that fail to open or answer a different discovery are skipped without
                // ending the window.
                if (response is null || response.Id != request.Id)
                {
                    continue;
                }

                // A port below 1024 is rejected along with out-of-range ones, so discovery never
                // yields a privileged port.
                if (response.Port is < 1024 or > 65535)
                {
                    continue;
                }

                // The address comes from the packet's source and only the port from the sealed
                // reply.
                var endpoint = new IPEndPoint(received.RemoteEndPoint.Address, response.Port);
                if (!found.Contains(endpoint))
                {
                    found.Add(endpoint);
                }
            }
        }
        catch (SocketException)
        {
        }

        // A socket failure returns whatever was found so far, but the caller's cancellation is
        // still raised here rather than returned as a partial list.
        ct.ThrowIfCancellationRequested();
        return found;
    }
}
