using System.Collections.Concurrent;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Microsoft.Extensions.Logging;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// Finds network printers by scanning the local subnet(s) for port 9100. Each open
/// port is reported as a <see cref="DiscoveredPrinter"/>; the host is reused as both
/// the visible name and the target <c>Host</c>.
///
/// A probe is a TCP connect with a short timeout, so scanning a /24 runs many in
/// parallel. Subnets wider than a /24 are not swept, to avoid flooding a large LAN.
/// </summary>
public sealed class NetworkPrinterDiscoverySource : IPrinterDiscoverySource
{
    private Microsoft.Extensions.Logging.ILogger<NetworkPrinterDiscoverySource> _logger;
    /// <summary>How long a probe waits for a printer to accept before calling it closed.</summary>
    private const int ProbeTimeoutMs = 300;
    /// <summary>Upper bound on simultaneous probes, so the sweep does not flood the network.</summary>
    private const int MaxParallel = 64;
    public NetworkPrinterDiscoverySource(Microsoft.Extensions.Logging.ILogger<NetworkPrinterDiscoverySource> logger)
    {
        _logger = logger;
    }
    public PrinterTransportKind Kind
    {
        get
        {
            return PrinterTransportKind.Tcp;
        }
    }
    public async System.Threading.Tasks.Task<System.Collections.Generic.IReadOnlyList<DiscoveredPrinter>> DiscoverAsync(System.Threading.CancellationToken ct)
    {
        // Hosts from all local subnets, with duplicates removed so that two interfaces on the same
        // subnet are not probed twice. It is empty when no subnet is /24 or narrower.
        System.Collections.Generic.List<System.String> hosts = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Distinct(System.Linq.Enumerable.SelectMany(LocalSubnets(), HostsIn)));
        if (hosts.Count == 0)
        {
            return System.Array.Empty<DiscoveredPrinter>();
        }

        Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(_logger, "Scanning {Count} address(es) on port {Port}", hosts.Count, 9100);
        System.Collections.Concurrent.ConcurrentBag<DiscoveredPrinter> found = new System.Collections.Concurrent.ConcurrentBag<DiscoveredPrinter>();
        // At most MaxParallel connects are pending at once. Cancelling ct stops the loop, and
        // ForEachAsync then throws OperationCanceledException to the caller.
        await System.Threading.Tasks.Parallel.ForEachAsync(hosts, new System.Threading.Tasks.ParallelOptions
        {
            MaxDegreeOfParallelism = MaxParallel,
            CancellationToken = ct
        }, async (System.String host, System.Threading.CancellationToken innerCt) =>
        {
            if (await IsPortOpenAsync(host, 9100, innerCt))
            {
                // The same host is used for both the name and the address, and there is no model
                // or extra details.
                found.Add(new DiscoveredPrinter(host, PrinterTransportKind.Tcp, host, 9100, null, null));
            }
            return;}
        );
        // The bag's order depends on which probe finishes first, so the results are sorted to give
        // a stable list.
        System.Collections.Generic.List<DiscoveredPrinter> sorted = new System.Collections.Generic.List<DiscoveredPrinter>();
        sorted.AddRange(System.Linq.Enumerable.OrderBy(found, (DiscoveredPrinter p) =>
        {
            return SortableIp(p.Host);
        }));
        return new System.Collections.ObjectModel.ReadOnlyCollection<DiscoveredPrinter>(sorted);
    }
    /// <summary>
    /// Every usable IPv4 subnet on this device's active interfaces. Loopback
    /// interfaces and addresses are skipped, as are addresses without a mask.
    /// </summary>
    private static System.Collections.Generic.List<System.ValueTuple<System.Net.IPAddress, System.Net.IPAddress>> LocalSubnets()
    {
        return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(System.Linq.Enumerable.SelectMany(System.Linq.Enumerable.Where(NetworkInterface.GetAllNetworkInterfaces(), (NetworkInterface ni) =>
        {
            return ni.OperationalStatus == OperationalStatus.Up && !(ni.NetworkInterfaceType == NetworkInterfaceType.Loopback);
        }), (NetworkInterface ni) =>
        {
            return ni.GetIPProperties().UnicastAddresses;
        }), (UnicastIPAddressInformation a) =>
        {
            return a.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && !(System.Net.IPAddress.IsLoopback(a.Address));
        }), (UnicastIPAddressInformation a) =>
        {
            return new System.ValueTuple<System.Net.IPAddress, System.Net.IPAddress>(a.Address, a.IPv4Mask);
        }), (System.ValueTuple<System.Net.IPAddress, System.Net.IPAddress> t) =>
        {
            return t.Item2 != null && !(t.Item2.Equals(System.Net.IPAddress.Any));
        }));
    }
    /// <summary>
    /// The usable host addresses of a subnet, excluding the network and broadcast
    /// addresses. Subnets wider than a <c>/24</c> yield nothing — sweeping them
    /// whole is both slow and a sizeable footprint on the LAN.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<System.String> HostsIn(System.ValueTuple<System.Net.IPAddress, System.Net.IPAddress> subnet)
    {
        System.Byte[] address = subnet.Item1.GetAddressBytes();
        System.Byte[] mask = subnet.Item2.GetAddressBytes();
        // Network address = IP AND mask, computed bytewise.
        System.Byte[] network = new System.Byte[4];
        for (
        System.Int32 i = 0; i < 4; i++)
        {
            network[i] = (System.Byte)(address[i] & mask[i]);
        }
        System.Int32 hostBits = 32 - System.Linq.Enumerable.Sum(mask, (System.Byte b) =>
        {
            return System.Numerics.BitOperations.PopCount(b);
        });
        // For a /24, hostBits is 8, giving 256 addresses. A wider mask such as /23 (hostBits 9) is
        // not swept at all.
        if (hostBits > 8)
        {
            yield break;
        }

        System.Int32 total = 1 << hostBits;
        // Index 0 is the network address and index total-1 is the broadcast address, so both are
        // skipped. A /31 or /32 (total 2 or 1) therefore yields no hosts.
        for (
        System.Int32 index = 1; index < total - 1; index++)
        {
            System.Byte[] bytes = new System.Byte[4];
            for (
            System.Int32 i = 0; i < 4; i++)
            {
                bytes[i] = (System.Byte)(network[i] | index >> (3 - i) * 8 & 255);
            }
            yield return new System.Net.IPAddress(bytes).ToString();
        }
    }
    /// <summary>True when a TCP connection to <paramref name="host"/>:<paramref name="port"/>
    /// completes within the probe timeout — i.e. a device is listening there.</summary>
    private static async System.Threading.Tasks.Task<System.Boolean> IsPortOpenAsync(System.String host, System.Int32 port, System.Threading.CancellationToken ct)
    {
        try
        {
            using (System.Net.Sockets.TcpClient tcp = new System.Net.Sockets.TcpClient())
            {
                // Link the caller's token to the probe timeout, so a user-cancelled
                // scan stops early.
                using (System.Threading.CancellationTokenSource cts = System.Threading.CancellationTokenSource.CreateLinkedTokenSource(ct))
                {
                    // The probe timeout is added on top of the caller's token, so whichever fires
                    // first ends the connect.
                    cts.CancelAfter(ProbeTimeoutMs);
                    await tcp.ConnectAsync(host, port, cts.Token);
                    return true;
                }
            }
        }
        catch
        {
            return false;
        }
    }
    /// <summary>
    /// An IPv4 address as an 32-bit value for sorting, so the list reads in network
    /// order (.9 before .10) rather than the string order "192.0.0.10" < "192.0.0.9".
    /// </summary>
    private static System.UInt32 SortableIp(System.String ip)
    {
        // An unparsable host sorts first as 0. Hosts here are always IPv4 text produced by
        // HostsIn.
        if (!System.Net.IPAddress.TryParse(ip, out System.Net.IPAddress addr))
        {
            return 0;
        }

        System.Byte[] bytes = addr.GetAddressBytes();
        return (System.UInt32)bytes[0] << 24 | (System.UInt32)bytes[1] << 16 | (System.UInt32)bytes[2] << 8 | bytes[3];
    }
}
