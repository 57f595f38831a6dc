/*
 * Venue agent printing that is turned off: it reports itself disabled and answers every kitchen
 * ticket with nothing printed.
 */
using DraneTro.Contracts.Order;

namespace DraneTro.Core.Services.Printing;

public sealed class NoVenueAgentPrint : IVenueAgentPrint
{
    public bool IsEnabled => false;

    public Task<LocalPrintOutcome> PrintKitchenTicketsAsync(
        LocalKitchenTicket ticket, Guid orderKey, CancellationToken ct = default)
        => Task.FromResult(LocalPrintOutcome.NothingPrinted);
}
