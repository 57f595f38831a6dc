// Starts the printer stand-ins (devices, which can't be had here) on 127.0.0.1: an ESC/POS sink, a Posnet peer,
// an Elzab peer and a Novitus peer. Settings: escpos=PORT posnet=PORT elzab=PORT novitus=PORT out=FOLDER (0 = any
// free port).
// Start: dotnet run --project stubs/Devices -- escpos=9100 posnet=6666 elzab=6667 novitus=6668 out=device-output
using DraneTro.Devices;

var settings = args.Select(a => a.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
int PortOf(string name, int fallback) => settings.TryGetValue(name, out var v) ? int.Parse(v) : fallback;
var output = settings.GetValueOrDefault("out", "device-output");

await using var escPos = new EscPosSink(PortOf("escpos", 9100), Path.Combine(output, "escpos"));
await using var posnet = new PosnetPeer(PortOf("posnet", 6666), Path.Combine(output, "posnet"));
await using var elzab = new ElzabPeer(PortOf("elzab", 6667), Path.Combine(output, "elzab"));
await using var novitus = new NovitusPeer(PortOf("novitus", 6668), Path.Combine(output, "novitus"));
Console.WriteLine($"ESC/POS sink 127.0.0.1:{escPos.Port}, Posnet peer 127.0.0.1:{posnet.Port}, Elzab peer 127.0.0.1:{elzab.Port}, " +
    $"Novitus peer 127.0.0.1:{novitus.Port}; output in {output}");
await Task.Delay(Timeout.Infinite);
