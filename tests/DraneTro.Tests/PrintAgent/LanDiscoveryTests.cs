using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using DraneTro.PrintAgent.Lan;
using DraneTro.PrintAgent.Models;
using Microsoft.Extensions.Logging.Abstractions;

namespace DraneTro.Tests.PrintAgent;

/// <summary>
/// LAN discovery by UDP broadcast, only between two network namespaces this test makes itself (ip netns, a veth
/// pair): the agent's LanPinServer in one, LanPinClient's discovery in the other. Where namespaces can't be made
/// (not Linux, not permitted) the test passes without running.
/// </summary>
public class LanDiscoveryTests
{
    [DllImport("libc", SetLastError = true)]
    static extern int setns(int fd, int nstype);

    const int CloneNewNet = 0x40000000;

    [Fact]
    public async Task An_agent_answers_a_discovery_broadcast_with_its_lan_port()
    {
        var tag = Convert.ToHexString(RandomNumberGenerator.GetBytes(3)).ToLowerInvariant();
        string client = $"dt-cli-{tag}", agent = $"dt-agt-{tag}", vethClient = $"dtc{tag}", vethAgent = $"dta{tag}";
        if (!OperatingSystem.IsLinux() || !Ip($"netns add {client}")) return;
        try
        {
            if (!Ip($"netns add {agent}")) return;
            foreach (var step in new[]
            {
                $"link add {vethClient} type veth peer name {vethAgent}",
                $"link set {vethClient} netns {client}", $"link set {vethAgent} netns {agent}",
                $"-n {client} addr add 10.231.0.1/24 dev {vethClient}", $"-n {client} link set {vethClient} up",
                $"-n {client} route add default dev {vethClient}",
                $"-n {agent} addr add 10.231.0.2/24 dev {vethAgent}", $"-n {agent} link set {vethAgent} up",
            })
                Assert.True(Ip(step), "ip " + step);

            var venueKey = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
            var checker = new OfflinePinChecker();
            checker.Replace(new OfflineStaffDownload([], venueKey));
            await using var server = new LanPinServer(checker, NullLogger.Instance, 0);
            // Sockets stay in the namespace they were made in, so each side is started on a thread moved into its own.
            InNamespace(agent, server.Start);
            Assert.NotNull(server.ListeningPort);
            Task<IReadOnlyList<IPEndPoint>>? discovery = null;
            InNamespace(client, () => discovery = LanPinClient.DiscoverAsync(LanPinProtocol.DeriveKey(venueKey)!));

            var found = await discovery!;

            Assert.Equal(new IPEndPoint(IPAddress.Parse("10.231.0.2"), server.ListeningPort!.Value), Assert.Single(found));
        }
        finally
        {
            Ip($"netns del {agent}");
            Ip($"netns del {client}");
        }
    }

    internal static bool Ip(string arguments)
    {
        try
        {
            using var ip = Process.Start(new ProcessStartInfo("ip", arguments) { RedirectStandardError = true, RedirectStandardOutput = true })!;
            ip.WaitForExit();
            return ip.ExitCode == 0;
        }
        catch (System.ComponentModel.Win32Exception) { return false; }
    }

    /// <summary>Runs the action on a new thread that has joined the named network namespace; fails if it can't join.</summary>
    internal static void InNamespace(string name, Action action)
    {
        Exception? error = null;
        var thread = new Thread(() =>
        {
            try
            {
                using var ns = File.OpenHandle($"/var/run/netns/{name}");
                if (setns((int)ns.DangerousGetHandle(), CloneNewNet) != 0)
                    throw new InvalidOperationException($"setns {name}: errno {Marshal.GetLastPInvokeError()}");
                action();
            }
            catch (Exception ex) { error = ex; }
        });
        thread.Start();
        thread.Join();
        if (error is not null) throw error;
    }
}
