/*
 * Selectable row for a single modifier that exposes its name and price for display and keeps an
 * observable IsSelected flag, so bound views refresh when the selection changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.Catalog;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class CheckModifierRow : ObservableObject
{
    private ModifierDto _modifier;
    public CheckModifierRow(ModifierDto modifier)
    {
        _modifier = modifier;
    }

    public ModifierDto Modifier => _modifier;
    public string Name => _modifier.Name;
    public decimal Price => _modifier.Price;
    public bool IsPercent => _modifier.IsPercent;

    [ObservableProperty]
    private bool _isSelected;

    /// <summary>
    /// Toggle sets the generated property, so each flip raises a change notification.
    /// </summary>
    [RelayCommand]
    private void Toggle()
        => IsSelected = !IsSelected;
}
