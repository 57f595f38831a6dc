using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.Order;

namespace DraneTro.Core.ViewModels.OrderEntry;

/// <summary>
/// A source-agnostic row for the Order preview summary list and the delivery-desk
/// slide-out. <see cref="DeliverCommand"/> hands the row back to the parent VM.
/// </summary>
public sealed partial class PreviewItemRow
{
    private readonly OrderEntryViewModel _parent;

    /// <summary>
    /// Status and ItemId may be null when the source row cannot supply them.
    /// </summary>
    public PreviewItemRow(
        OrderEntryViewModel parent,
        Guid? itemId,
        string name,
        string? note,
        decimal lineTotal,
        int quantity,
        OrderItemStatus? status)
    {
        _parent = parent;
        ItemId = itemId;
        Name = name;
        Note = note;
        LineTotal = lineTotal;
        Quantity = quantity;
        Status = status;
    }

    /// <summary>A representative item id, when one is known.</summary>
    public Guid? ItemId { get; }
    public string Name { get; }
    public string? Note { get; }
    /// <summary>
    /// A note of only whitespace counts as no note.
    /// </summary>
    public bool HasNote => !string.IsNullOrWhiteSpace(Note);
    public decimal LineTotal { get; }
    public int Quantity { get; }

    /// <summary>
    /// The <see cref="OrderItemStatus"/> for this row when it can be determined —
    /// <c>null</c> otherwise.
    /// </summary>
    public OrderItemStatus? Status { get; }

    /// <summary>
    /// The returned task is from the parent, so the generated command is asynchronous and awaits
    /// delivery.
    /// </summary>
    [RelayCommand]
    private Task Deliver()
    {
        // The whole row is passed back, so the parent chooses how to use ItemId, which may be
        // null.
        return _parent.DeliverPreviewItemAsync(this);
    }
}
