using CommunityToolkit.Mvvm.ComponentModel;

namespace DraneTro.Core.ViewModels.Invoicing;

/// <summary>
/// One line of a supplier's correction invoice that changes quantity or price: the invoice's
/// figures, and what the warehouse books for it (the lot, the quantity returned, the new price).
/// </summary>
public sealed partial class SupplierCorrectionRow : ObservableObject
{
    public string Name { get; init; } = string.Empty;
    public string? Code { get; init; }
    public string? InvoiceUnit { get; init; }
    public decimal? QuantityBefore { get; init; }
    public decimal? PriceBefore { get; init; }
    /// <summary>Negative for goods taken back, positive for goods added.</summary>
    public decimal QuantityChange { get; init; }
    /// <summary>Null when the price does not change.</summary>
    public decimal? PriceAfter { get; init; }

    /// <summary>More goods than the receipt held: never booked against a lot.</summary>
    public bool IsMoreGoods => QuantityChange > 0;

    [ObservableProperty] private Guid? _lotId;
    [ObservableProperty] private bool _included = true;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(HasChange))]
    private decimal _returnQuantity;

    /// <summary>In lot units; null keeps the lot's price.</summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(HasChange))]
    private decimal? _newUnitPrice;

    /// <summary>Whether booking the row changes the stock: a return or a new price.</summary>
    public bool HasChange => ReturnQuantity > 0 || NewUnitPrice is not null;
}
