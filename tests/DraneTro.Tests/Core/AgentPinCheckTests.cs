/*
 * Runs a real LAN PIN server on loopback with a one-person staff list and checks the verdicts a
 * tablet's AgentPinCheck gets from it through AgentPinConnection. It also covers the case where
 * the tablet itself hosts the agent, reached through the static LocalPrintAgent.PinChecker.
 */
using System.Security.Cryptography;
using System.Text.Json;
using DraneTro.Contracts.Printer;
using DraneTro.Core.Services.Auth;
using DraneTro.Lib.Services;
using DraneTro.PrintAgent.Lan;
using DraneTro.PrintAgent.Models;
using Microsoft.Extensions.Logging.Abstractions;

namespace DraneTro.Tests.Core;

/// <summary>A tablet without the cloud asks the venue's print agent, found at the address the staff list sync left, about a PIN.</summary>
public class AgentPinCheckTests
{
    /// <summary>
    /// A fresh random key for each run, handed both to the agent's staff list and to the tablet's
    /// connection.
    /// </summary>
    static readonly string VenueKey = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));

    /// <summary>
    /// Keeps the connection JSON in a field and reports a fixed device id; a read before any write
    /// returns null.
    /// </summary>
    sealed class MemoryStorage : IAgentPinConnectionStorage, IDeviceIdProvider
    {
        string? _json;
        public Task<string> ReadAsync() => Task.FromResult(_json!);
        public Task WriteAsync(string json) { _json = json; return Task.CompletedTask; }
        public string GetDeviceId() => "tablet-1";
        public void SetDeviceId(string deviceId) { }
    }

    /// <summary>
    /// An agent-side checker holding Anna, staff id 1, with PIN 1111 valid for an hour; a bcrypt
    /// cost of 4 keeps the hashing fast.
    /// </summary>
    static OfflinePinChecker Agent()
    {
        var checker = new OfflinePinChecker();
        checker.Replace(new OfflineStaffDownload([new OfflinePinEntry("1", "Anna", DateTime.UtcNow.AddHours(1),
            BCrypt.Net.BCrypt.HashPassword("1111", 4), JsonDocument.Parse("""{"staffId":"1","firstName":"Anna"}""").RootElement, 0)], VenueKey));
        return checker;
    }

    static AgentPinCheck Check(AgentPinConnection connection) => new(connection, new MemoryStorage(), NullLogger<AgentPinCheck>.Instance);

    [Fact]
    public async Task The_agent_signs_in_the_person_behind_a_right_pin_and_counts_a_wrong_one()
    {
        await using var agent = new LanPinServer(Agent(), NullLogger.Instance, 0, 0, () => "Bar agent", null);
        agent.Start();
        var connection = new AgentPinConnection(new MemoryStorage());
        // The endpoint a staff list sync would leave: loopback, and the port the server actually
        // bound, read back after Start.
        await connection.UpdateAsync("demo", VenueKey, [new AgentLanEndpointDto(Guid.NewGuid(), "Bar", ["127.0.0.1"], agent.ListeningPort!.Value, DateTime.UtcNow)]);

        // Each check uses its own AgentPinCheck over the shared connection; allowSearch false
        // keeps it to the stored address.
        var right = await Check(connection).CheckAsync("demo", "1", "1111", allowSearch: false);
        var wrong = await Check(connection).CheckAsync("demo", "1", "0000", allowSearch: false);

        Assert.True(await Check(connection).VenueHasAgentAsync("demo"));
        Assert.Equal((LanPinOutcome.Ok, "Anna"), (right!.Outcome, right.User!.FirstName));
        Assert.Equal((LanPinOutcome.WrongPin, OfflinePinChecker.MaxAttempts - 1), (wrong!.Outcome, wrong.AttemptsRemaining));
    }

    [Fact]
    public async Task A_tablet_that_runs_the_agent_answers_from_its_own_list_without_a_known_address()
    {
        // PinChecker is static and process-wide, hence the finally that clears it before later
        // tests run.
        LocalPrintAgent.PinChecker = Agent();
        try
        {
            // This connection's storage is empty, so no address is known and the answer has to
            // come from the local checker.
            var verdict = await Check(new AgentPinConnection(new MemoryStorage())).CheckAsync("demo", "1", "1111");

            Assert.Equal((LanPinOutcome.Ok, "1"), (verdict!.Outcome, verdict.User!.StaffId));
        }
        finally
        {
            LocalPrintAgent.PinChecker = null;
        }
    }
}
