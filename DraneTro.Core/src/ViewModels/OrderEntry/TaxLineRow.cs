namespace DraneTro.Core.ViewModels.OrderEntry;

/// <summary>
/// One row of the open check's Tax block in the Order preview: a label and its amount.
/// </summary>
public sealed record TaxLineRow(string Label, decimal Amount);
