using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Contracts.Order;
using DraneTro.Core.Ordering;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class OrderEntryViewModel : ObservableObject
{
    /// <summary>
    /// How a pre-print question was decided: a proceed moves straight on with the order and the
    /// draft precheck it holds, and a stop abandons the whole print.
    /// </summary>
    private readonly record struct PrecheckTake(bool Proceed, OrderDto? Order, OrderDraftPrecheck? Hold)
    {
        /// <summary>
        /// Proceed with no order or precheck: nothing was asked or nothing needed holding, so the
        /// print goes on unchanged.
        /// </summary>
        public static readonly PrecheckTake None = new(true, null, null);

        /// <summary>
        /// The only stop value; Order and Hold are always null, so callers must test Proceed before
        /// reading them.
        /// </summary>
        public static readonly PrecheckTake Stop = new(false, null, null);
    }

    /// <summary>Whether a submission reports its failures to staff (<see cref="ReportError"/>).</summary>
    private struct SubmitContext
    {
        public bool quiet;
    }

    /// <summary>
    /// Outcome of a Check submit. An order sent to the server comes back with its id; a queued
    /// local order comes back with its local number and whether its kitchen ticket was printed.
    /// </summary>
    private sealed record CheckSubmitOutcome(bool Succeeded, Guid? OrderId, string? LocalNumber, bool KitchenPrinted = false)
    {
        /// <summary>
        /// Failed carries no id or number; only Succeeded tells it apart.
        /// </summary>
        public static readonly CheckSubmitOutcome Failed = new(false, null, null);

        /// <summary>
        /// LocalNumber stays null and KitchenPrinted false, which tells a sent order apart from a
        /// queued one.
        /// </summary>
        public static CheckSubmitOutcome Sent(Guid orderId) => new(true, orderId, null);

        public static CheckSubmitOutcome Queued(string localNumber, bool kitchenPrinted) =>
            new(true, null, localNumber, kitchenPrinted);
    }
}
