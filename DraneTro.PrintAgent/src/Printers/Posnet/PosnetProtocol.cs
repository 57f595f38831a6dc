/*
 * Handles a line-based command exchange with a printer over TCP. ConnectAsync must run before
 * SendAsync. SendAsync builds a frame such as $cmd#k=v; in the chosen code page, adds CRLF, writes
 * it, then reads until a ';' arrives. The static helpers read the er and et fields from replies
 * and format numbers and payment codes for frames. DisposeAsync closes the stream and the client.
 */
using System.Net.Sockets;
using System.Text;
using Microsoft.Extensions.Logging;

namespace DraneTro.PrintAgent.Printers.Posnet;

/// <summary>
/// Low-level TCP communication with a POSNET printer.
/// Commands:  $COMMAND#key=val;
/// Responses: #er=0;  (no error) or #er=N#et=error_message;
/// </summary>
public sealed class PosnetProtocol : IAsyncDisposable
{
    private TcpClient? _tcp;
    private NetworkStream? _stream;
    private readonly string _host;
    private readonly int _port;
    private readonly ILogger? _logger;
    private readonly Encoding _encoding;

    /// <summary>
    /// Runs once before any instance exists, so the constructor's GetEncoding call can resolve code
    /// page 1250 and other non-default pages.
    /// </summary>
    static PosnetProtocol()
    {
        // CP1250 not in .NET Core by default
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    }

    public PosnetProtocol(string host, int port,
        ILogger? logger = null, int codePage = 1250)
    {
        _host     = host;
        _port     = port;
        _logger   = logger;
        // An unknown code page makes GetEncoding throw here, so a bad value fails when the object
        // is built rather than on the first send.
        _encoding = Encoding.GetEncoding(codePage);
    }

    public async Task ConnectAsync(CancellationToken ct)
    {
        _logger?.LogDebug("POSNET TCP connecting to {Host}:{Port}…", _host, _port);
        // These timeouts cover only synchronous socket calls; ReadResponseAsync enforces its own
        // 10-second limit for the reply.
        _tcp = new TcpClient { ReceiveTimeout = 10_000, SendTimeout = 10_000 };
        await _tcp.ConnectAsync(_host, _port, ct);
        _stream = _tcp.GetStream();
        _logger?.LogDebug("POSNET TCP connected to {Host}:{Port}", _host, _port);
    }

    /// <summary>Send a command and wait for response. Returns raw response string.</summary>
    public async Task<string> SendAsync(string command, params string[] kvPairs)
    {
        // ConnectAsync must have completed first, or this throws.
        if (_stream is null) throw new InvalidOperationException("Not connected");

        var sb = new StringBuilder();
        sb.Append('$').Append(command);
        // Arguments are read as key, value pairs, and a trailing odd key is dropped:
        // SendAsync("x", "a", "1", "b") sends $x#a=1;.
        for (int i = 0; i + 1 < kvPairs.Length; i += 2)
            sb.Append('#').Append(kvPairs[i]).Append('=').Append(kvPairs[i + 1]);
        sb.Append(';');

        _logger?.LogDebug("POSNET → {Frame}", sb.ToString());

        // The CRLF is added after the logging call, so the log shows the frame without its line
        // ending.
        var bytes = _encoding.GetBytes(sb.ToString() + "\r\n");
        await _stream.WriteAsync(bytes);
        await _stream.FlushAsync();

        var response = await ReadResponseAsync();
        _logger?.LogDebug("POSNET ← {Response}", response);
        return response;
    }

    private async Task<string> ReadResponseAsync()
    {
        var sb = new StringBuilder();
        var buffer = new byte[2048];

        using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10));
        try
        {
            while (true)
            {
                // The one token spans the whole loop, so 10 seconds limits the complete reply, not
                // each read.
                int n = await _stream!.ReadAsync(buffer, cts.Token);
                if (n == 0)
                    throw new System.IO.IOException("POSNET connection closed before a complete reply");

                sb.Append(_encoding.GetString(buffer, 0, n));
                // Response ends with ';' — complete
                if (sb.ToString().Contains(';')) break;
            }
        }
        catch (OperationCanceledException)
        {
            // Only the local timer can cancel the read, so a cancellation always means the reply
            // did not arrive in time.
            throw new TimeoutException("POSNET printer did not send a complete reply within 10 seconds");
        }

        return sb.ToString().Trim();
    }

    /// <summary>
    /// True if the response carries a non-zero error code.
    /// </summary>
    public static bool IsError(string response) =>
        response.Contains("#er=") && GetField(response, "er") != "0";

    /// <summary>
    /// Returns the text between #et= and the next ';', so #er=5#et=bad; gives "bad". With no #et=
    /// it returns the whole response.
    /// </summary>
    public static string GetError(string response)
    {
        int idx = response.IndexOf("#et=", StringComparison.Ordinal);
        if (idx < 0) return response;
        int end = response.IndexOf(';', idx + 4);
        return end > 0 ? response[(idx + 4)..end] : response[(idx + 4)..];
    }

    /// <summary>Extract a field value from a response string.</summary>
    public static string? GetField(string response, string key)
    {
        // The key is matched without regard to case, and the value ends at the next '#' or ';'. An
        // empty or blank value returns null, so IsError treats #er=; as an error.
        var token = $"#{key}=";
        int start = response.IndexOf(token, StringComparison.OrdinalIgnoreCase);
        if (start < 0) return null;
        start += token.Length;
        int end = response.IndexOfAny(new[] { '#', ';' }, start);
        var val = end < 0 ? response[start..] : response[start..end];
        return val.Trim() is { Length: > 0 } v ? v : null;
    }

    /// <summary>Amounts are in grosze (1/100 PLN).</summary>
    public static string Amount(decimal pln) =>
        ((long)Math.Round(pln * 100m)).ToString();

    /// <summary>Quantities are in thousandths (1/1000).</summary>
    public static string Quantity(decimal qty) =>
        ((long)Math.Round(qty * 1000m)).ToString();

    /// <summary>Map payment method string to POSNET payment type char.</summary>
    public static string PaymentType(string method) => method.ToLower() switch
    {
        "cash"         => "0",   // Gotówka
        "card"         => "2",   // Karta
        "creditcard"   => "2",
        "debitcard"    => "2",
        "mobilepayment"=> "2",
        "voucher"      => "3",   // Bon
        "deferred"     => "6",
        "marketplace"  => "6",
        _              => "0",   // Default: cash
    };

    public ValueTask DisposeAsync()
    {
        // Does nothing for members that were never created, so it can run even when ConnectAsync
        // was never called.
        _stream?.Close();
        _tcp?.Close();
        return ValueTask.CompletedTask;
    }
}
