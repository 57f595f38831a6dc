namespace DraneTro.Contracts.Printer;

/// <summary>
/// One order line on a kitchen/bar ticket.
/// </summary>
public record KitchenOrderJobItem(
    string Name,
    int Quantity,
    List<string> Modifiers,
    string? Station,
    string? Note);
