#nullable enable
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Contracts.Printer;
using DraneTro.Contracts.Order;
using DraneTro.Core.Services.Printing;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class OrderEntryViewModel : ObservableObject
{
    private async Task<CheckSubmitOutcome> CheckAndSubmitAsync(CreateOrderRequest request)
    {
        // Offline-capable submit. Kitchen tickets are printed locally first, then the
        // order is enqueued in the durable outbox together with the record of what was
        // already printed. The enqueue is never gated on a backend response.
        request = request with
        {
            ClientRequestId = request.ClientRequestId ?? Guid.NewGuid(),
        };
        // The check number is drawn before printing so the tickets and the outbox entry carry the
        // same number.
        var checkNumber = _localOrderNumbers.Next();
        var cashierName = _profile.CurrentUser is { } u
            ? $"{u.FirstName} {u.LastName}".Trim()
            : null;
        var local = LocalKitchenTicketBuilder.FromRequest(
            request,
            checkNumber,
            string.IsNullOrEmpty(cashierName) ? null : cashierName);

        // Starts empty so a till with neither print path still enqueues the order, recorded as
        // nothing printed.
        var printed = LocallyPrintedDocuments.None;

        // Thermal first, then the agent LAN destinations — the agent is skipped when
        // the thermal path already printed the kitchen tickets.
        if (_localPrint.HandlesKitchenTickets)
        {
            var thermalOutcome = await _localPrint.PrintKitchenTicketsAsync(local);
            printed = thermalOutcome.Printed;
        }

        // Only the KitchenOrder flag is tested, so a thermal result that printed other documents
        // still lets the agent run.
        if (!printed.HasFlag(LocallyPrintedDocuments.KitchenOrder))
        {
            var agent = _venueAgentPrint;
            if (agent is not null && agent.IsEnabled)
            {
                // ClientRequestId was filled above, so the forced value is never null here; the
                // agent gets the same id the outbox stores.
                var agentOutcome = await agent.PrintKitchenTicketsAsync(local, request.ClientRequestId!.Value);
                // Flags are merged, not replaced, so documents the thermal path printed stay
                // recorded.
                printed |= agentOutcome.Printed;
            }
        }

        // The printed flags travel with the order so syncing can tell what was already printed
        // locally.
        var enqueue = await _outbox.EnqueueAsync(request, checkNumber, printed);
        if (!enqueue.Queued)
        {
            // On a failed enqueue the tickets may already be printed but no order is queued.
            SubmitError = enqueue.Error;
            return CheckSubmitOutcome.Failed;
        }

        return CheckSubmitOutcome.Queued(checkNumber, printed.HasFlag(LocallyPrintedDocuments.KitchenOrder));
    }

    private enum ReleaseOutcome
    {
        Deleted,
        OpenCheck,
        Failed,
        Unreachable,
    }
}
