/*
 * One tile in the section strip, either a back tile, a category or a subcategory. Tiles are made
 * only through the three factory methods, and each one fills Category or Subcategory to match
 * Kind, leaving the other null. The Select command hands the tile to the parent's SelectSection
 * unless the parent is detached, and Reparent changes which parent receives it. IsActive and
 * CardWidth are observable, so the view updates when they change after creation.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.Catalog;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class CatalogSectionCard : ObservableObject
{
    private OrderEntryViewModel _parent;
    internal void Reparent(OrderEntryViewModel next)
    {
        _parent = next;
    }
    private CatalogSectionCard(OrderEntryViewModel parent, SectionKind kind, string name,
        string? color, string? imageUrl, CategoryWithItemsDto? category, SubcategoryDto? subcategory)
    {
        _parent = parent;
        Kind = kind;
        Name = name;
        Color = color;
        ImageUrl = imageUrl;
        Category = category;
        Subcategory = subcategory;
    }

    public static CatalogSectionCard Back(OrderEntryViewModel parent, string label)
        => new(parent, SectionKind.Back, label, null, null, null, null);

    public static CatalogSectionCard ForCategory(OrderEntryViewModel parent, CategoryWithItemsDto cat, string? imageUrl)
        => new(parent, SectionKind.Category, cat.Name, cat.Color, imageUrl, cat, null);

    public static CatalogSectionCard ForSubcategory(OrderEntryViewModel parent, SubcategoryDto sub, string? imageUrl)
        => new(parent, SectionKind.Subcategory, sub.Name, sub.Color, imageUrl, null, sub);

    public SectionKind Kind { get; }
    public string Name { get; }
    public string? Color { get; }
    public string? ImageUrl { get; }
    public CategoryWithItemsDto? Category { get; }
    public SubcategoryDto? Subcategory { get; }

    public bool IsBack => Kind == SectionKind.Back;
    public bool HasImage => !string.IsNullOrEmpty(ImageUrl);
    public bool HasColor => !string.IsNullOrEmpty(Color);
    /// <summary>
    /// Tiles without an image show a placeholder, except the back tile.
    /// </summary>
    public bool ShowPlaceholder => !HasImage && !IsBack;

    [ObservableProperty]
    private bool _isActive;

    [ObservableProperty]
    private double _cardWidth = 96d;

    [RelayCommand]
    private void Select()
    {
        if (_parent.IsDetached)
            return;
        _parent.SelectSection(this);
    }
}
