// Stand-in for an ESC/POS receipt or kitchen printer on a raw TCP port (a device, which can't be had here).
// It reads each connection to its end, as a printer would, keeps the bytes, and writes them (.bin) and their
// printable text without the ESC/GS commands (.txt) to its output folder. It answers nothing, as the agent
// expects.
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Text;

namespace DraneTro.Devices;

public sealed class EscPosSink(int port = 0, string? outputFolder = null, System.Net.IPAddress? address = null) : TcpDevice(port, outputFolder, address)
{
    /// <summary>What each connection sent, in order of arrival.</summary>
    public BlockingCollection<byte[]> Jobs { get; } = new();

    protected override async Task ServeAsync(NetworkStream stream, CancellationToken ct)
    {
        using var received = new MemoryStream();
        await stream.CopyToAsync(received, ct);
        var job = received.ToArray();
        Save("escpos", ("bin", job), ("txt", Encoding.UTF8.GetBytes(TextOf(job))));
        Jobs.Add(job);
    }

    /// <summary>The printable text of a job: ESC x n and GS x n commands (ESC @ without n, GS ( k with its
    /// length-counted data) are left out.</summary>
    public static string TextOf(byte[] job)
    {
        var text = new List<byte>();
        for (var i = 0; i < job.Length; i++)
        {
            if (job[i] == 0x1B && i + 1 < job.Length) i += job[i + 1] == '@' ? 1 : 2;
            else if (job[i] == 0x1D && i + 4 < job.Length && job[i + 1] == '(') i += 4 + job[i + 3] + (job[i + 4] << 8);
            else if (job[i] == 0x1D) i += 2;
            else if (job[i] == '\n' || job[i] >= 0x20) text.Add(job[i]);
        }
        return Encoding.UTF8.GetString(text.ToArray());
    }
}
