/*
 * These tests check PINs from another device through LanPinClient against a LanPinServer on
 * loopback, and test OfflinePinChecker's attempt reports on their own. StartServerAsync loads a
 * checker with one staff entry whose PIN is BCrypt-hashed and starts the server; clients reach it
 * through its ListeningPort. One random venue key is shared by all tests, and LanPinProtocol
 * derives from it the key that seals and opens frames. The replay test seals frames itself and
 * sends them over a raw TCP connection, so the same frame can be sent twice.
 */
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text.Json;
using DraneTro.PrintAgent.Lan;
using DraneTro.PrintAgent.Models;
using Microsoft.Extensions.Logging.Abstractions;

namespace DraneTro.Tests.PrintAgent;

/// <summary>PIN checks from another device through LanPinClient against the agent's LanPinServer, on loopback.</summary>
public class LanPinTests
{
    /// <summary>
    /// The key is 32 random bytes in base64, made once per test run and read by both the server's
    /// checker and the clients.
    /// </summary>
    static readonly string VenueKey = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));

    static async Task<LanPinServer> StartServerAsync()
    {
        var checker = new OfflinePinChecker();
        var user = JsonDocument.Parse("""{"staffId":"1","firstName":"Anna"}""").RootElement;
        checker.Replace(new OfflineStaffDownload(
            [new OfflinePinEntry("1", "Anna", DateTime.UtcNow.AddHours(1), BCrypt.Net.BCrypt.HashPassword("1111", 4), user, 0)], VenueKey));
        var server = new LanPinServer(checker, NullLogger.Instance, 0, 0, () => "Bar agent", null);
        server.Start();
        await Task.Yield();
        return server;
    }

    static IPEndPoint At(LanPinServer server) => new(IPAddress.Loopback, server.ListeningPort!.Value);

    [Fact]
    public async Task The_right_pin_signs_in_and_a_wrong_one_costs_an_attempt()
    {
        await using var server = await StartServerAsync();

        var right = await LanPinClient.CheckAsync(VenueKey, [At(server)], false, "tablet-1", "1", "1111");
        var wrong = await LanPinClient.CheckAsync(VenueKey, [At(server)], false, "tablet-1", "1", "9999");

        Assert.Equal(LanPinOutcome.Ok, right!.Outcome);
        Assert.Equal("Anna", right.User!.Value.GetProperty("firstName").GetString());
        // One wrong PIN leaves MaxAttempts − 1 attempts.
        Assert.Equal((LanPinOutcome.WrongPin, OfflinePinChecker.MaxAttempts - 1), (wrong!.Outcome, wrong.AttemptsRemaining));
    }

    [Fact]
    public void Wrong_tries_in_a_report_that_failed_to_upload_add_to_those_counted_since()
    {
        // This comparer accepts a PIN equal to the stored hash, so the entry can hold "1111" as
        // is.
        var checker = new OfflinePinChecker((pin, hash) => pin == hash);
        checker.Replace(new OfflineStaffDownload(
            [new OfflinePinEntry("1", "Anna", DateTime.UtcNow.AddHours(1), "1111", JsonDocument.Parse("{}").RootElement, 0)], VenueKey));
        checker.Check("1", "9999", DateTime.UtcNow);
        checker.Check("1", "9999", DateTime.UtcNow);
        // TakeReports claims the first two failures, and the third is counted after the claim.
        var claimed = checker.TakeReports();
        checker.Check("1", "9999", DateTime.UtcNow);

        // The claimed report is handed back as if its upload failed, and it merges with the later
        // failure into a single report of 3.
        checker.RestoreReports(claimed);

        Assert.Equal(new[] { new AttemptReport("1", 3, false, false) }, checker.TakeReports());
    }

    [Fact]
    public async Task A_replayed_or_stale_frame_gets_no_answer()
    {
        await using var server = await StartServerAsync();
        var key = LanPinProtocol.DeriveKey(VenueKey)!;
        // The request is sealed with the given send time and a fresh id, so only those two fields
        // decide how the server treats it.
        byte[] Request(DateTimeOffset sentAt) => LanPinProtocol.Seal(key, LanMessageKind.PinCheckRequest,
            new LanPinCheckRequest(sentAt.ToUnixTimeMilliseconds(), LanPinProtocol.NewId(), "tablet-1", "1", "1111"));
        var frame = Request(DateTimeOffset.UtcNow);

        var first = await ExchangeAsync(server, frame);
        var replayed = await ExchangeAsync(server, frame);
        // The request is two minutes old; the replay test reuses the first frame byte for byte.
        var stale = await ExchangeAsync(server, Request(DateTimeOffset.UtcNow.AddMinutes(-2)));

        Assert.Equal(LanPinOutcome.Ok, LanPinProtocol.Open<LanPinCheckResponse>(key, LanMessageKind.PinCheckResponse, first!)!.Outcome);
        // A null frame means the server sent nothing back.
        Assert.Null(replayed);
        Assert.Null(stale);
    }

    static async Task<byte[]?> ExchangeAsync(LanPinServer server, byte[] frame)
    {
        using var client = new TcpClient();
        await client.ConnectAsync(At(server));
        // Five seconds bounds both writing and reading, so a server that never answers can't hang
        // the test.
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(5));
        await LanPinProtocol.WriteFrameAsync(client.GetStream(), frame, timeout.Token);
        return await LanPinProtocol.ReadFrameAsync(client.GetStream(), timeout.Token);
    }
}
