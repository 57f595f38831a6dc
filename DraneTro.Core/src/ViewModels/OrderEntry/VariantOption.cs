using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.Catalog;

namespace DraneTro.Core.ViewModels.OrderEntry;

/// <summary>
/// One variant row in the Variants column of the item picker: an immutable view of
/// the variant DTO with the mutable <see cref="IsSelected"/> flag owned here and a
/// self-routing <see cref="SelectCommand"/> that calls back into the parent's
/// <see cref="OrderEntryViewModel.SelectVariant"/>.
/// </summary>
public partial class VariantOption : ObservableObject
{
    private readonly OfferItemVariantDto _variant;
    private readonly OrderEntryViewModel _parent;

    /// <summary>
    /// The variant reference is kept as given; Name and Price read it on every access.
    /// </summary>
    public VariantOption(OfferItemVariantDto variant, OrderEntryViewModel parent)
    {
        _variant = variant;
        _parent = parent;
    }

    public OfferItemVariantDto Variant => _variant;
    public string Name => _variant.Name;
    public decimal Price => _variant.Price;

    /// <summary>
    /// Only selection is observable; Name and Price raise no change notifications.
    /// </summary>
    [ObservableProperty]
    private bool _isSelected;

    /// <summary>
    /// The parent decides selection, including clearing other variants' IsSelected.
    /// </summary>
    [RelayCommand]
    private void Select() => _parent.SelectVariant(this);
}
