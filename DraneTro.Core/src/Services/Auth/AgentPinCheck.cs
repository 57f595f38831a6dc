using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Storage;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Printer;
using DraneTro.Lib.Extensions;
using DraneTro.Lib.Services;
using DraneTro.PrintAgent.Lan;

namespace DraneTro.Core.Services.Auth;

/// <summary>
/// Asks this organization's print agent about staff sign-ins when the cloud
/// cannot be reached — the venue's back door, per M18.A §6.3's "the device
/// also knows the agent of the organization it serves."
///
/// An agent is a member of one organization, so how the tablet reaches it and
/// what the tablet has to know about it are the same question: the agent and
/// the organization are the same box. The connection is therefore remembered
/// per team for the same reason M15's printer address is remembered per device
/// (M18.A §6.2).
///
/// The address is a cache. Nothing on the agent is trusted because it was
/// found at an address this tablet used to have.
/// </summary>
public sealed class AgentPinCheck(
    AgentPinConnection connection,
    IDeviceIdProvider deviceIds,
    ILogger<AgentPinCheck> logger)
{
    /// <summary>
    /// Asks <paramref name="organizationSlug"/>'s agent about this sign-in.
    ///
    /// null means the agent was <b>not asked</b> — it could not be found — and
    /// the caller must treat that as "could not reach it", the same as no
    /// connection at all, and say the sign-in backs up when the cloud returns.
    /// It is never a refusal: the person has not been refused by anyone who
    /// knows the truth about them (MOBILE.md §6.3).
    ///
    /// <paramref name="ct"/> is how the caller bounds the whole attempt — a PIN
    /// screen that has to decide about the network must not hold its answer up
    /// for the length of a broadcast nobody asked
    /// (docs/product-specs/local-print-agent.md §6.2). A cancelled attempt
    /// leaves the connection as it was.
    /// </summary>
    public async Task<AgentPinVerdict?> CheckAsync(
        string organizationSlug,
        string staffId,
        string pin,
        bool allowSearch = true,
        CancellationToken ct = default)
    {
        // A device that runs the agent answers from its own loaded list first; only its "could not
        // check" falls through to asking over the LAN, so a local refusal or acceptance is final.
        var offline = LocalPrintAgent.PinChecker;
        if (offline is not null)
        {
            var decided = offline.Check(staffId, pin, DateTime.UtcNow);
            if (decided.Outcome is not LanPinOutcome.NoList)
                return ToVerdict(decided.Outcome, decided.AttemptsRemaining, decided.User);
        }

        // Read before the try: the gate and storage are awaited outside the catch-all, so a null
        // state returns "not asked" rather than logging a failure.
        var state = await connection.GetAsync(organizationSlug);

        // No venue key and no agent entry would be an unproved claim about a
        // cabinet nothing here has seen — not merely a cabinet that is off.
        if (state is null) return null;

        try
        {
            // A missing device id is sent as an empty string rather than aborting the attempt.
            // Searching needs both the caller's consent and this device's right to broadcast.
            var response = await LanPinClient.CheckAsync(
                state.VenueKey,
                AgentPinConnection.Ordered(state),
                allowSearch && CanBroadcast,
                deviceIds.GetDeviceId() ?? string.Empty,
                staffId,
                pin,
                endpoint => connection.RememberAnsweredAsync(endpoint).Forget(),
                ct,
                SkipOwnServer());

            // "Could not check" from the remote agent is folded into null, the same as
            // unreachable, so it never reads as a refusal.
            return response is null || response.Outcome is LanPinOutcome.NoList ? null
                : ToVerdict(response.Outcome, response.AttemptsRemaining, response.User);
        }
        // The screen has moved on (the person refused or left in the meantime);
        // the remembered address is a cache the next sign-in would have proved
        // again.
        catch (OperationCanceledException) { throw; }
        catch (Exception ex)
        {
            // Reaching the print agent is a nicety on top of the screen, not the
            // screen — a tablet stranded between networks is exactly who the
            // screen exists for (MOBILE.md §9.5) — so no failure here reaches
            // the person as anything other than the offline message.
            logger.LogWarning(ex, "Asking the print agent to check a PIN failed");
            return null;
        }
    }

    /// <summary>
    /// Whether the print agent itself is online and remembers anyone who could
    /// sign in right now — asked once, when the cloud stops answering and
    /// before any of this tablet's own memories is consulted
    /// (docs/product-specs/local-print-agent.md §6.3: "be asked before it is
    /// judged"). No staff id, so nothing is spent against any person's
    /// attempts.
    /// </summary>
    public async Task<AgentProbe> ProbeAsync(string organizationSlug, CancellationToken ct = default)
    {
        // The answer nothing can change: this device runs the agent and loaded
        // its list. No address to probe, no broadcast.
        var checker = LocalPrintAgent.PinChecker;
        // Checked before any storage read so a device that is its own agent never waits on the
        // LAN.
        if (checker?.VenueKey is not null && checker.HasList)
            return new(AgentName: null, IsThisTablet: true, HasList: true,
                checker.CanSignInNow(DateTime.UtcNow));

        // A local agent without its list is still worth reporting as this tablet when no other
        // agent answers, instead of reporting none.
        var thisTabletWithoutList = checker?.VenueKey is not null
            ? new AgentProbe(AgentName: null, IsThisTablet: true, HasList: false, CanSignIn: 0)
            : null;

        var state = await connection.GetAsync(organizationSlug);
        if (state is null) return thisTabletWithoutList;

        try
        {
            var found = await LanPinClient.PingAsync(
                state.VenueKey, AgentPinConnection.Ordered(state), CanBroadcast, ct, SkipOwnServer());
            // A null ping result means nobody answered; the tuple pattern also binds the endpoint
            // to remember.
            if (found is not (var endpoint, var response)) return thisTabletWithoutList;

            // Awaited here, unlike in CheckAsync, so the next attempt's ordering is stored before
            // the probe returns.
            await connection.RememberAnsweredAsync(endpoint);
            return new(response.AgentName, IsThisTablet: false, response.HasList, response.CanSignIn);
        }
        // The screen has moved on (the person refused or left meanwhile) — the
        // probe's result is never decisive, and no failure here reaches the
        // person as anything but the unchanged screen.
        catch (OperationCanceledException) { throw; }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "Looking for the print agent failed");
            return thisTabletWithoutList;
        }
    }

    /// <summary>
    /// This device's own addresses, for the one search that must not return to
    /// the device asking it: its own LAN link server binds every private
    /// interface, so an unguarded sweep would have the agent check attempts
    /// against its own tablet copy. Null when this device runs no agent.
    /// </summary>
    private static Func<IPEndPoint, bool>? SkipOwnServer()
    {
        if (LocalPrintAgent.PinChecker is null) return null;
        // Compared as strings, so candidates are normalised to plain IPv4 text below before the
        // lookup.
        var own = LocalNetwork.PrivateIPv4Addresses().ToHashSet();
        return endpoint =>
        {
            // Loopback is never the venue's agent.
            if (IPAddress.IsLoopback(endpoint.Address)) return true;
            var candidate = endpoint.Address.IsIPv4MappedToIPv6
                ? endpoint.Address.MapToIPv4()
                : endpoint.Address;
            return own.Contains(candidate.ToString());
        };
    }

    /// <summary>
    /// This device's right to scan at all.
    /// </summary>
    private static bool CanBroadcast => LocalPrintAgent.CanBroadcast;

    /// <summary>
    /// Whether certain knowledge of an agent this organization has been asked
    /// — a venue key in hand (learned when or because the agent serves this
    /// tablet) or an address remembered from an agent that answered.
    ///
    /// This device's own agent counts without either: the agent is the
    /// process asking, and the PIN checker was loaded with the venue key it
    /// holds.
    /// </summary>
    public async Task<bool> VenueHasAgentAsync(string organizationSlug)
    {
        if (LocalPrintAgent.PinChecker is not null) return true;
        var state = await connection.GetAsync(organizationSlug);
        // A recorded OwnEntryOnly counts on its own; otherwise any remembered address
        // counts.
        return state is not null && (state.OwnEntryOnly == true || state.Endpoints.Count > 0);
    }

    /// <summary>
    /// Whether asking is worth it at all: some agent has been seen by this
    /// organization — remembered, invited, or held on this tablet itself.
    /// Without any of those nothing is known and the offline screen stays
    /// friendly; with one it can refuse plainly.
    /// </summary>
    public async Task<bool> IsAvailableAsync(string organizationSlug) =>
        LocalPrintAgent.PinChecker?.VenueKey is not null
        || await connection.GetAsync(organizationSlug) is not null;

    private AgentPinVerdict ToVerdict(LanPinOutcome outcome, int attemptsRemaining, JsonElement? user)
    {
        UserDto? parsed = null;
        // Only an acceptance carries a person; other outcomes keep the agent's attempts count and
        // no user.
        if (outcome is LanPinOutcome.Ok)
        {
            // A person the agent vouched for but this phone cannot be built
            // from is not an offline sign-in — there is nobody to seat.
            try
            {
                parsed = user is { } u ? JsonSerializer.Deserialize<UserDto>(u, UserJson) : null;
            }
            catch (JsonException ex)
            {
                logger.LogWarning(ex, "The print agent's answer had an unreadable person");
            }

            // An acceptance without a usable person is downgraded to NotListed with zero
            // attempts, so the caller never seats nobody.
            if (parsed is null) return new(LanPinOutcome.NotListed, 0, null);
        }
        return new(outcome, attemptsRemaining, parsed);
    }

    private static readonly JsonSerializerOptions UserJson = LanPinProtocol.Json;
}

public sealed class SecureAgentPinConnectionStorage : IAgentPinConnectionStorage
{
    /// <summary>
    /// One key holds one organization's state; saving another organization replaces it.
    /// </summary>
    private const string Key = "po_agent_pin_connection_v1";

    public async Task<string?> ReadAsync()
    {
        // Any storage failure reads as "nothing remembered", which callers already treat as
        // unproved.
        try { return await SecureStorage.Default.GetAsync(Key); }
        catch { return null; }
    }

    public async Task WriteAsync(string? json)
    {
        try
        {
            // Null removes the entry rather than storing an empty value, so a later read finds no
            // state.
            if (json is null) SecureStorage.Default.Remove(Key);
            else await SecureStorage.Default.SetAsync(Key, json);
        }
        catch { }
    }
}

/// <summary>
/// The agent address and venue key for one organization — cached per team, the
/// same way M15's printer address is cached per device.
///
/// Several addresses, because a venue's DHCP can move the cabinet without
/// changing its name (§6.2), and one that answered is the first one to try.
/// The venue key is remembered beside them.
/// </summary>
public sealed class AgentPinConnection(IAgentPinConnectionStorage storage)
{
    /// <summary>
    /// Every read-modify-write below goes through this gate; the Unsafe helpers assume it is held.
    /// </summary>
    private readonly SemaphoreSlim _gate = new(1, 1);

    /// <summary>
    /// Records what this organization's agent was just heard to be.
    ///
    /// A null or blank <paramref name="venueKey"/> means "no change": the key
    /// already remembered for this organization is kept, and without one
    /// nothing is recorded. A null <paramref name="agents"/> likewise keeps the
    /// remembered addresses. The address that last answered is kept only while
    /// it is still among the addresses.
    /// </summary>
    public async Task UpdateAsync(
        string organizationSlug,
        string? venueKey,
        IReadOnlyList<AgentLanEndpointDto>? agents,
        bool ownEntryOnly = false)
    {
        if (string.IsNullOrWhiteSpace(organizationSlug)) return;

        await _gate.WaitAsync();
        try
        {
            var existing = await LoadUnsafeAsync();
            var same = existing is not null && Same(existing.OrganizationSlug, organizationSlug);

            // A blank key falls back to the remembered key only for the same organization; another
            // organization's key is never carried over.
            if (string.IsNullOrWhiteSpace(venueKey))
                venueKey = same ? existing!.VenueKey : null;
            if (string.IsNullOrWhiteSpace(venueKey)) return;

            var endpoints = agents is null
                ? (same ? existing!.Endpoints : [])
                : agents.SelectMany(a => a.Addresses.Select(ip => $"{ip}:{a.Port}")).Distinct().ToList();

            // A last-answered address that is no longer listed is dropped so Ordered never
            // promotes a stale endpoint.
            string? lastAnswered = same && existing!.LastAnswered is { } l && endpoints.Contains(l)
                ? l
                : null;

            // OwnEntryOnly is always overwritten with the argument, not kept from the existing
            // state.
            await SaveUnsafeAsync(new(organizationSlug.Trim(), venueKey, endpoints, lastAnswered, OwnEntryOnly: ownEntryOnly));
        }
        finally
        {
            _gate.Release();
        }
    }

    /// <summary>
    /// The remembered agent for this organization — null when nothing has ever
    /// been learned about one, which is a different answer from a remembered
    /// agent that did not answer, and the only one the screen is allowed to
    /// draw a refusal from.
    /// </summary>
    public async Task<State?> GetAsync(string organizationSlug)
    {
        await _gate.WaitAsync();
        try
        {
            var state = await LoadUnsafeAsync();
            // Slugs match trimmed and case-insensitively, so stored state for another organization
            // reads as nothing known.
            return state is not null && Same(state.OrganizationSlug, organizationSlug) ? state : null;
        }
        finally
        {
            _gate.Release();
        }
    }

    /// <summary>
    /// The addresses one attempt should try, the one that last answered first
    /// (§6.2 step 4). Order among the rest is their remembered order.
    /// </summary>
    public static IReadOnlyList<IPEndPoint> Ordered(State state)
    {
        var last = state.LastAnswered;
        // OrderByDescending on a bool puts the match first and is stable, keeping the rest in
        // stored order. Unparseable entries are silently skipped.
        return (last is null
                ? (IEnumerable<string>)state.Endpoints
                : state.Endpoints.OrderByDescending(e => e == last))
            .Select(e => IPEndPoint.TryParse(e, out var endpoint) ? endpoint : null)
            .OfType<IPEndPoint>()
            .ToList();
    }

    /// <summary>
    /// Records which of this organization's agents answered, so the next
    /// attempt tries it first. The state is re-read under the gate: checks that
    /// finished out of order must not erase one another's entries.
    /// </summary>
    public async Task RememberAnsweredAsync(IPEndPoint endpoint)
    {
        await _gate.WaitAsync();
        try
        {
            var state = await LoadUnsafeAsync();
            // With nothing remembered there is no venue key, so an answering endpoint alone is not
            // stored.
            if (state is null) return;

            var address = endpoint.ToString();
            // An answering address not yet listed is appended, not substituted, so earlier
            // addresses survive.
            var endpoints = state.Endpoints.Contains(address)
                ? state.Endpoints
                : [.. state.Endpoints, address];

            await SaveUnsafeAsync(state with { Endpoints = endpoints, LastAnswered = address });
        }
        finally
        {
            _gate.Release();
        }
    }

    public async Task ClearAsync()
    {
        await _gate.WaitAsync();
        try
        {
            await storage.WriteAsync(null);
        }
        finally
        {
            _gate.Release();
        }
    }

    private async Task<State?> LoadUnsafeAsync()
    {
        var json = await storage.ReadAsync();
        // Empty and missing stored text both mean nothing remembered.
        if (string.IsNullOrEmpty(json)) return null;
        try
        {
            return JsonSerializer.Deserialize<State>(json, LanPinProtocol.Json);
        }
        catch (JsonException)
        {
            // A cached address that no longer parses is just not cached: one
            // search tells the tablet the truth about the venue again.
            return null;
        }
    }

    private Task SaveUnsafeAsync(State state) =>
        storage.WriteAsync(JsonSerializer.Serialize(state, LanPinProtocol.Json));

    private static bool Same(string a, string b) =>
        string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);

    public sealed record State(string OrganizationSlug, string VenueKey, List<string> Endpoints, string? LastAnswered = null, bool? OwnEntryOnly = null);
}
