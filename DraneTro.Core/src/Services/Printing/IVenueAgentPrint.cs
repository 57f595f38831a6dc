namespace DraneTro.Core.Services.Printing;

/// <summary>
/// Kitchen tickets printed through the venue's print agent on the local network.
/// </summary>
public interface IVenueAgentPrint
{
    bool IsEnabled { get; }

    Task<LocalPrintOutcome> PrintKitchenTicketsAsync(
        LocalKitchenTicket ticket, Guid orderKey, CancellationToken ct = default);
}
