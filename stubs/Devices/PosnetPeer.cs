// Stand-in for a Posnet fiscal printer on TCP (a device, which can't be had here), in the text framing the
// agent's PosnetProtocol speaks: each request is "$command#key=value...;" on its own CRLF line, each reply
// "#er=0;" or "#er=N#et=message;". It keeps a document per connection, answers the daily report with its own
// report counter (#nr=), refuses a sale line before a receipt is open, and writes each document's commands
// to its output folder.
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Text;

namespace DraneTro.Devices;

public sealed class PosnetPeer(int port = 0, string? outputFolder = null, int lastReportNumber = 0) : TcpDevice(port, outputFolder)
{
    private static readonly Encoding Cp1250;

    static PosnetPeer()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        Cp1250 = Encoding.GetEncoding(1250);
    }
    private int _reportNumber = lastReportNumber;

    /// <summary>The commands of each connection, as sent.</summary>
    public BlockingCollection<IReadOnlyList<string>> Documents { get; } = new();

    protected override async Task ServeAsync(NetworkStream stream, CancellationToken ct)
    {
        using var reader = new StreamReader(stream, Cp1250);
        var commands = new List<string>();
        var receiptOpen = false;
        try
        {
            while (await reader.ReadLineAsync(ct) is { } line)
            {
                if (line.Length == 0) continue;
                commands.Add(line);
                var name = line.TrimStart('$').Split('#', ';')[0];
                var reply = name switch
                {
                    "prinvopen" => Open(ref receiptOpen),
                    "prnlinadd" or "prnkwtot7" when !receiptOpen => "#er=2#et=no receipt open;",
                    "prnfprintend" when !receiptOpen => "#er=2#et=no receipt open;",
                    "prnfprintend" or "prncancel" => Close(ref receiptOpen),
                    "dailyrep" => $"#er=0#nr={Interlocked.Increment(ref _reportNumber)};",
                    _ => "#er=0;",
                };
                await stream.WriteAsync(Cp1250.GetBytes(reply), ct);
            }
        }
        finally
        {
            Save("posnet", ("txt", Encoding.UTF8.GetBytes(string.Join("\n", commands) + "\n")));
            Documents.Add(commands);
        }
    }

    private static string Open(ref bool receiptOpen)
    {
        receiptOpen = true;
        return "#er=0;";
    }

    private static string Close(ref bool receiptOpen)
    {
        receiptOpen = false;
        return "#er=0;";
    }
}
