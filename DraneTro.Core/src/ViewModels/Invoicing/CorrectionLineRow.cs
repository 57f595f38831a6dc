using CommunityToolkit.Mvvm.ComponentModel;

namespace DraneTro.Core.ViewModels.Invoicing;

/// <summary>
/// One line of an invoice being corrected. Pure data with no collaborators, so
/// the quantity rule can be tested on its own; VAT rate is not a column because
/// the credit note is based on the original line in full.
/// </summary>
public partial class CorrectionLineRow : ObservableObject
{
    /// <summary>
    /// LineNo ties the row back to the original invoice line it corrects.
    /// </summary>
    public required int LineNo { get; init; }
    public required string Description { get; init; }
    public required decimal UnitPrice { get; init; }
    public required decimal CurrentQuantity { get; init; }

    /// <summary>
    /// Starts at 0, so until set from CurrentQuantity a row reads as changed and would cancel the
    /// line.
    /// </summary>
    [ObservableProperty] private decimal _newQuantity;

    /// <summary>The rule both corrections and cancellations submit: full
    /// correction, and quantity zero cancels the line.</summary>
    public bool IsChanged => NewQuantity != CurrentQuantity;

    /// <summary>A quantity below zero is invalid input — blocked, not
    /// submitted.</summary>
    public bool IsInvalid => NewQuantity < 0;

    partial void OnNewQuantityChanged(decimal value)
    {
        // Both properties derive from NewQuantity, so they are raised by hand whenever it changes.
        OnPropertyChanged(nameof(IsChanged));
        OnPropertyChanged(nameof(IsInvalid));
    }
}
