// Stand-in for a printer's network port (a device, which can't be had here): the listening part that the
// ESC/POS sink and the Posnet, Elzab and Novitus peers share. Listens on 127.0.0.1 (or on the address a test gives it
// inside a network namespace the test made), on the port a setting chooses (0 = any free port); what each device
// printed is written under its output folder.
using System.Net;
using System.Net.Sockets;

namespace DraneTro.Devices;

public abstract class TcpDevice : IAsyncDisposable
{
    private readonly TcpListener _listener;
    private readonly CancellationTokenSource _stop = new();
    private readonly Task _accept;
    private int _documents;

    protected TcpDevice(int port, string? outputFolder, IPAddress? address = null)
    {
        OutputFolder = outputFolder;
        if (outputFolder is not null) Directory.CreateDirectory(outputFolder);
        _listener = new TcpListener(address ?? IPAddress.Loopback, port);
        _listener.Start();
        Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        _accept = AcceptAsync();
    }

    public int Port { get; }

    public string? OutputFolder { get; }

    /// <summary>Serves one connection: one print job or one document.</summary>
    protected abstract Task ServeAsync(NetworkStream stream, CancellationToken ct);

    /// <summary>Writes one document under the output folder as name-N.ext for each given extension, N counting
    /// this device's documents.</summary>
    protected void Save(string name, params (string Extension, byte[] Content)[] files)
    {
        if (OutputFolder is null) return;
        var n = Interlocked.Increment(ref _documents);
        foreach (var (extension, content) in files)
            File.WriteAllBytes(Path.Combine(OutputFolder, $"{name}-{n}.{extension}"), content);
    }

    private async Task AcceptAsync()
    {
        while (!_stop.IsCancellationRequested)
        {
            TcpClient client;
            try { client = await _listener.AcceptTcpClientAsync(_stop.Token); }
            catch (Exception) { return; }
            _ = Task.Run(async () =>
            {
                using (client)
                {
                    try { await ServeAsync(client.GetStream(), _stop.Token); }
                    catch (Exception ex) when (ex is IOException or OperationCanceledException) { }
                }
            });
        }
    }

    public async ValueTask DisposeAsync()
    {
        _stop.Cancel();
        _listener.Stop();
        await _accept;
        _stop.Dispose();
    }
}
