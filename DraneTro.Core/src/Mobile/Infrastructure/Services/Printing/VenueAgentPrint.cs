/*
 * Sends one offline kitchen ticket to a print agent and reports which documents printed. The
 * ticket is first split into per-station tickets, then offered to this tablet's in-process agent
 * and, if that agent is absent or fails, to the venue's agent over the LAN using the stored
 * connection. The venue search skips this tablet's own addresses whenever its own agent exists.
 * Cancellation reaches the caller, while any other failure becomes a not-printed outcome that
 * lists every station.
 */
using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.Logging;
using DraneTro.Contracts.Printer;
using DraneTro.Core.Services.Auth;
using DraneTro.Core.Services.Printing;
using DraneTro.Core.Services.Profile;
using DraneTro.Core.Utilities.Tracker;
using DraneTro.Lib.Services;
using DraneTro.PrintAgent.Lan;
using DraneTro.PrintAgent.Models;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// Sends one finished kitchen ticket through a print agent — the service that
/// owns the kitchen printers.
///
/// Agents are tried in this order:
/// <list type="number">
///   <item>This tablet's own agent, if it runs one.</item>
///   <item>The venue's agent, found by its known endpoints, with a broadcast
///     when broadcasting is allowed.</item>
/// </list>
/// </summary>
public sealed class VenueAgentPrint : IVenueAgentPrint
{
    private readonly AgentPinConnection _connection;
    private readonly IProfileService _profile;
    private readonly IDeviceIdProvider _deviceIds;
    private readonly ILogger<VenueAgentPrint> _logger;

    public VenueAgentPrint(AgentPinConnection connection, IProfileService profile, IDeviceIdProvider deviceIds, ILogger<VenueAgentPrint> logger)
    {
        _connection = connection;
        _profile = profile;
        _deviceIds = deviceIds;
        _logger = logger;
    }

    /// <summary>
    /// Always true; this printer path cannot be switched off here.
    /// </summary>
    public bool IsEnabled => true;

    public async Task<LocalPrintOutcome> PrintKitchenTicketsAsync(LocalKitchenTicket ticket, Guid orderKey, CancellationToken ct = default)
    {
        // The stopwatch spans all of PrintAsync, so the tracked time includes the attempt on this
        // tablet's agent, the endpoint lookup and any broadcast.
        var clock = System.Diagnostics.Stopwatch.StartNew();
        var outcome = await PrintAsync(ticket, orderKey, ct);
        Tracker.TrackEvent(
            $"Offline order {ticket.OrderLabel}: print agent → {(outcome.Printed.HasFlag(LocallyPrintedDocuments.KitchenOrder) ? "printed" : "not printed")} " +
            $"in {clock.ElapsedMilliseconds} ms");
        return outcome;
    }

    private async Task<LocalPrintOutcome> PrintAsync(LocalKitchenTicket ticket, Guid orderKey, CancellationToken ct)
    {
        // An order with no items yields no station tickets, so nothing is sent and NothingPrinted
        // comes back without logging.
        var tickets = PerStation(ticket);
        if (tickets.Count == 0)
            return LocalPrintOutcome.NothingPrinted;

        // One key for this order however many times it is sent.
        var key = orderKey.ToString("N");

        try
        {
            if (LocalPrintAgent.KitchenPrinter is { } ours)
            {
                var result = await ours.PrintOfflineKitchenAsync(key, tickets, ct);
                if (result.Printed)
                    return Printed(ticket, "this tablet");

                // Fall through to the venue's agent, leaving this tablet's own
                // addresses out of the search.
                _logger.LogWarning(
                    "Offline order {Label}: this tablet's agent did not print ({Stations})",
                    ticket.OrderLabel, string.Join(", ", result.FailedStations));
            }

            // The stored connection is looked up by the profile's organization slug; null means no
            // endpoints are known, and broadcasting is not tried either.
            var connection = await _connection.GetAsync(_profile.OrganizationSlug);
            if (connection == null)
                return NotPrinted(ticket, tickets, "no print agent known for this venue");

            // Passes the ordered endpoints, the broadcast flag, the device id (empty when
            // unknown), the order key and the tickets; the exclusion filter is passed only when
            // this tablet runs its own agent.
            var response = await LanPinClient.PrintKitchenAsync(
                connection.VenueKey,
                AgentPinConnection.Ordered(connection),
                LocalPrintAgent.CanBroadcast,
                _deviceIds.GetDeviceId() ?? string.Empty,
                key,
                tickets,
                endpoint =>
                {
                    // Each endpoint that answers is saved for later lookups; the save is not
                    // awaited, so printing goes on without waiting for it.
                    DraneTro.Lib.Extensions.TasksExtensions.Forget(_connection.RememberAnsweredAsync(endpoint));
                },
                ct,
                LocalPrintAgent.KitchenPrinter == null ? null : OwnServer());

            if (response == null)
                return NotPrinted(ticket, tickets, "no print agent answered");

            if (response.Printed)
                return Printed(ticket, "the venue's print agent");

            _logger.LogWarning(
                "Offline order {Label}: the print agent could not print {Stations}",
                ticket.OrderLabel, string.Join(", ", response.FailedStations));
            // The agent answered but some stations failed; only the stations it reported are
            // listed, and the last argument is true, unlike every other outcome.
            return new LocalPrintOutcome(LocallyPrintedDocuments.None, response.FailedStations, true);
        }
        catch (OperationCanceledException)
        {
            // Cancellation is rethrown before the general catch so the caller sees it instead of a
            // not-printed outcome.
            throw;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Offline order {Label}: asking the print agent to print failed", ticket.OrderLabel);
            // The exception message becomes the logged reason, and every station is reported as
            // unprinted.
            return NotPrinted(ticket, tickets, ex.Message);
        }
    }

    /// <summary>
    /// The ticket restated as one ticket per kitchen station, the shape the
    /// agent's printing queue keeps.
    ///
    /// Lines with no station are grouped into one ticket without a station name.
    /// </summary>
    internal static IReadOnlyList<KitchenOrderData> PerStation(LocalKitchenTicket ticket)
    {
        var tickets = new List<KitchenOrderData>();

        // Stations are grouped ignoring case, and blank or null stations share an empty key; items
        // at "Bar", "bar", "" and null give two tickets, one keyed by the first spelling seen and
        // one with a null station name.
        foreach (var station in ticket.Items
                     .GroupBy(i => string.IsNullOrWhiteSpace(i.Station) ? string.Empty : i.Station, StringComparer.OrdinalIgnoreCase))
        {
            // Order-level fields are copied into each station ticket, so every station's slip
            // carries the same order number, table and course.
            tickets.Add(new KitchenOrderData
            {
                OrderNumber = ticket.OrderNumber,
                OrderLabel = ticket.OrderLabel,
                TableName = ticket.TableName,
                SubmittedAt = ticket.SubmittedAt,
                CreatedByName = ticket.CreatedByName,
                StationName = station.Key.Length == 0 ? null : station.Key,
                ActiveCourse = ticket.ActiveCourse,
                IsCourseStart = ticket.IsCourseStart,
                Items = station.Select(i => new KitchenItem
                {
                    Name = i.Name,
                    Quantity = i.Quantity,
                    Modifiers = [.. i.Modifiers],
                    Station = i.Station,
                    Note = i.Note,
                    Course = i.Course,
                }).ToList(),
            });
        }

        return tickets;
    }

    private LocalPrintOutcome Printed(LocalKitchenTicket ticket, string where)
    {
        _logger.LogInformation("Offline order {Label}: kitchen tickets printed by {Where}", ticket.OrderLabel, where);
        // Success sets the KitchenOrder flag and lists no failed stations.
        return new LocalPrintOutcome(LocallyPrintedDocuments.KitchenOrder, Array.Empty<string>(), false);
    }

    private LocalPrintOutcome NotPrinted(LocalKitchenTicket ticket, IReadOnlyList<KitchenOrderData> tickets, string why)
    {
        // Nothing printed, so every station ticket is listed as failed, not only some of them.
        _logger.LogWarning("Offline order {Label}: kitchen tickets not printed — {Why}", ticket.OrderLabel, why);
        // Report the stations by their kitchen labels.
        return new LocalPrintOutcome(
            LocallyPrintedDocuments.None,
            [.. tickets.Select(t => KitchenStations.Label(t.StationName))],
            false);
    }

    // This tablet's own agent was already asked: loopback and this tablet's
    // own addresses are excluded from the venue search.
    private static Func<IPEndPoint, bool> OwnServer()
    {
        // This tablet's private IPv4 addresses are read once each time the filter is built, which
        // happens once per print attempt.
        var own = LocalNetwork.PrivateIPv4Addresses().ToHashSet();

        return endpoint =>
        {
            if (IPAddress.IsLoopback(endpoint.Address)) return true;
            var address = endpoint.Address.IsIPv4MappedToIPv6 ? endpoint.Address.MapToIPv4() : endpoint.Address;
            return own.Contains(address.ToString());
        };
    }
}
