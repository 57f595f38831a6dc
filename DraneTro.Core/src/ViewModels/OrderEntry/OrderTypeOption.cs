using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.Order;

namespace DraneTro.Core.ViewModels.OrderEntry;

/// <summary>
/// A selectable order type in the Order Entry top bar. <see cref="Type"/> is the
/// order type value; <see cref="Label"/> is the display string.
/// <see cref="IsSelected"/> drives the active highlight; <see cref="SelectCommand"/>
/// routes back into the parent VM.
/// </summary>
public partial class OrderTypeOption : ObservableObject
{
    private readonly OrderEntryViewModel _parent;

    /// <summary>
    /// The option keeps its parent so selection can be handled by the parent view model.
    /// </summary>
    public OrderTypeOption(OrderType type, string label, OrderEntryViewModel parent)
    {
        Type = type;
        Label = label;
        _parent = parent;
    }

    public OrderType Type { get; }
    public string Label { get; }

    [ObservableProperty]
    private bool _isSelected;

    /// <summary>
    /// Selection state is not changed here; SelectOrderType on the parent decides which option gets
    /// IsSelected.
    /// </summary>
    [RelayCommand]
    private void Select()
    {
        _parent.SelectOrderType(this);
    }
}
