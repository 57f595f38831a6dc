using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;

namespace DraneTro.Mobile.ViewModels.Payment;

/// <summary>
/// One row in the split sheet — i.e. one receipt. Tapping
/// <see cref="ReturnCommand"/> hands this row to the owner's
/// return-payment callback.
/// </summary>
public sealed partial class SplitEntryRow
{
    /// <summary>
    /// The row never holds its owner; returning goes only through the supplied callback.
    /// </summary>
    public SplitEntryRow(
        Guid receiptId,
        decimal amount,
        string methodLabel,
        string icon,
        Func<SplitEntryRow, Task> returnPayment)
    {
        ReceiptId = receiptId;
        Amount = amount;
        MethodLabel = methodLabel;
        Icon = icon;
        _returnPayment = returnPayment;
    }

    public Guid ReceiptId { get; }
    public decimal Amount { get; }
    public string MethodLabel { get; }
    public string Icon { get; }

    private readonly Func<SplitEntryRow, Task> _returnPayment;

    /// <summary>
    /// The toolkit generates ReturnCommand from this method; the row passes itself so the owner
    /// knows which receipt to take back.
    /// </summary>
    [RelayCommand]
    private Task Return() => _returnPayment(this);
}
