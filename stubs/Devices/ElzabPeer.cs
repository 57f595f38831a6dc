// Stand-in for an Elzab fiscal printer on TCP (a device, which can't be had here), in the framing the agent's
// ElzabTcpPrinter speaks: STX, one command byte taken as it is (0x02 and 0x03 are commands too), ASCII data up
// to ETX, then the XOR of command..ETX. Each frame is answered with one byte: ACK when its XOR checks out,
// NAK when not. It keeps the frames of each connection and writes them to its output folder.
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Text;

namespace DraneTro.Devices;

public sealed class ElzabPeer(int port = 0, string? outputFolder = null) : TcpDevice(port, outputFolder)
{
    private const byte STX = 0x02, ETX = 0x03, ACK = 0x06, NAK = 0x15;

    public sealed record Frame(byte Command, string Data, bool XorOk);

    /// <summary>The frames of each connection, in order.</summary>
    public BlockingCollection<IReadOnlyList<Frame>> Documents { get; } = new();

    protected override async Task ServeAsync(NetworkStream stream, CancellationToken ct)
    {
        var frames = new List<Frame>();
        var one = new byte[1];
        async Task<int> NextAsync() => await stream.ReadAsync(one, ct) == 1 ? one[0] : -1;
        try
        {
            while (await NextAsync() is var b && b >= 0)
            {
                if (b != STX) continue;
                if (await NextAsync() is not (>= 0 and var command)) break;
                var data = new List<byte>();
                int c;
                while ((c = await NextAsync()) >= 0 && c != ETX) data.Add((byte)c);
                if (c < 0 || await NextAsync() is not (>= 0 and var xor)) break;

                var expected = (byte)(command ^ ETX);
                foreach (var d in data) expected ^= d;
                var frame = new Frame((byte)command, Encoding.ASCII.GetString(data.ToArray()), expected == xor);
                frames.Add(frame);
                await stream.WriteAsync(new[] { frame.XorOk ? ACK : NAK }, ct);
            }
        }
        finally
        {
            Save("elzab", ("txt", Encoding.UTF8.GetBytes(string.Join("\n",
                frames.Select(f => $"{f.Command:X2} {f.Data}{(f.XorOk ? "" : " (bad XOR)")}")) + "\n")));
            Documents.Add(frames);
        }
    }
}
