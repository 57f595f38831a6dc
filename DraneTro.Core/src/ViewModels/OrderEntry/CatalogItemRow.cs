/*
 * Wraps one offer item for display in the order-entry catalog, turning its fields into labels,
 * badges and chip lists. Localized strings, unit abbreviations, image URLs and module settings are
 * read from the parent OrderEntryViewModel on every access, so swapping the parent through
 * Reparent changes what later reads return. The Add command sends the item to manual price entry,
 * to the customizer or straight into the order, depending on the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using DraneTro.Contracts.Catalog;
using DraneTro.Core.Helpers;

namespace DraneTro.Core.ViewModels.OrderEntry;

public partial class CatalogItemRow
{
    private OfferItemDto _item;
    private OrderEntryViewModel _parent;
    public CatalogItemRow(OfferItemDto item, OrderEntryViewModel parent)
    {
        _item = item;
        _parent = parent;
    }

    /// <summary>
    /// After the swap, later property reads and Add use the new view model's localization, modules
    /// and item list.
    /// </summary>
    internal void Reparent(OrderEntryViewModel next)
    {
        _parent = next;
    }

    public OfferItemDto Item => _item;
    public string Name => _item.Name;
    public decimal Price => _item.Price;
    /// <summary>
    /// The parent turns the stored path into an absolute URL; HasImage checks the raw stored value,
    /// not this result.
    /// </summary>
    public string ImageUrl => _parent.AbsoluteImageUrl(_item.ImageUrl);
    public bool HasImage => !string.IsNullOrEmpty(_item.ImageUrl);
    public string Description => _item.Description;
    public bool HasDescription => !string.IsNullOrWhiteSpace(_item.Description);
    public bool IsFavorite => _item.IsFavorite;
    public bool IsVegan => _item.IsVegan;
    public bool IsSpicy => _item.SpicyLevel > 0;
    public int SpicyLevel => _item.SpicyLevel;
    /// <summary>
    /// The localization key is built from the level, so level 2 reads "offers.spicy.2"; a non-spicy
    /// item gets an empty string.
    /// </summary>
    public string SpicyLabel => IsSpicy ? _parent.Loc[$"offers.spicy.{_item.SpicyLevel}"] : string.Empty;
    /// <summary>
    /// A set 0x0080 bit in Attributes makes the item age-restricted.
    /// </summary>
    public bool IsAgeRestricted => (_item.Attributes & 0x0080L) != 0;
    public string AgeLabel => _parent.Modules.AdultAgeLabel;
    public bool IsSpicy1 => _item.SpicyLevel == 1;
    public bool IsSpicy2 => _item.SpicyLevel == 2;
    /// <summary>
    /// Level 3 and anything above it share the third badge.
    /// </summary>
    public bool IsSpicy3 => _item.SpicyLevel >= 3;
    /// <summary>
    /// Stock is only considered when the inventory module is enabled; otherwise no item counts as
    /// out of stock.
    /// </summary>
    public bool IsOutOfStock => _parent.Modules.IsInventoryEnabled && !_item.IsStockAvailable;
    public IReadOnlyList<CatalogItemBadge> CornerBadges
    {
        get
        {
            // With no corner flags set, a shared empty array is returned instead of allocating a
            // list.
            if (!IsSpicy && !IsVegan && !IsFavorite)
                return System.Array.Empty<CatalogItemBadge>();
            var list = new List<CatalogItemBadge>(3);
            // At most one spicy badge is added, and the badge order is spicy, vegan, favorite.
            if (IsSpicy1) list.Add(CatalogItemBadge.Spicy1);
            else if (IsSpicy2) list.Add(CatalogItemBadge.Spicy2);
            else if (IsSpicy3) list.Add(CatalogItemBadge.Spicy3);
            if (IsVegan) list.Add(CatalogItemBadge.Vegan);
            if (IsFavorite) list.Add(CatalogItemBadge.Favorite);
            return list;
        }
    }

    /// <summary>
    /// When both apply, the age badge comes before the out-of-stock badge.
    /// </summary>
    public IReadOnlyList<CatalogItemBadge> BottomBadges
        => IsAgeRestricted && IsOutOfStock
            ? new[] { CatalogItemBadge.AgeRestricted, CatalogItemBadge.OutOfStock }
            : IsAgeRestricted ? new[] { CatalogItemBadge.AgeRestricted }
            : IsOutOfStock ? new[] { CatalogItemBadge.OutOfStock }
            : Array.Empty<CatalogItemBadge>();
    public string MeasureLabel
    {
        get
        {
            // Variants that carry a measurement take priority over the item's own measurement.
            var preset = _item.Variants.Where(v => v.MeasurementValue != null).ToList();
            if (preset.Count > 0)
            {
                var unitId = preset[0].MeasurementUnitId;
                // With one shared unit, values 0.3 and 0.5 in litres give "0.3–0.5 l" and equal
                // values give one number; Trim drops the trailing space when the unit abbreviation
                // is empty.
                if (preset.All(v => v.MeasurementUnitId == unitId))
                {
                    var unit = _parent.UnitAbbreviation(unitId);
                    var min = preset.Min(v => v.MeasurementValue!.Value);
                    var max = preset.Max(v => v.MeasurementValue!.Value);
                    return (min == max
                        ? $"{min:0.##} {unit}"
                        : $"{min:0.##}–{max:0.##} {unit}").Trim();
                }
                // With mixed units, each variant is listed with its own unit, such as "250 g, 0.5
                // l".
                return string.Join(", ", preset.Select(v => $"{v.MeasurementValue!.Value:0.##} {_parent.UnitAbbreviation(v.MeasurementUnitId)}".Trim()));
            }
            // Falls back to the item's own measurement; with none, the empty result makes
            // HasMeasure false.
            return _item.MeasurementValue != null
                ? $"{_item.MeasurementValue.Value:0.##} {_parent.UnitAbbreviation(_item.MeasurementUnitId)}".Trim()
                : string.Empty;
        }
    }
    public bool HasMeasure => MeasureLabel.Length > 0;
    public IReadOnlyList<AllergenDto> AllergenTags => _item.AllergenTags;
    public bool HasAllergens => _item.AllergenTags.Count > 0;
    /// <summary>
    /// Counts modifier groups plus modifiers outside any group, so a grouped modifier adds to the
    /// count only through its group.
    /// </summary>
    private int ModCount => _item.ModifierGroups.Count + _item.Modifiers.Count(m => m.GroupId == null);
    public bool HasVariantChip => _item.Variants.Count > 0;
    public bool HasModChip => ModCount > 0;
    public string VariantChip => $"{_item.Variants.Count} {_parent.Loc["offers.chip.variants"]}";
    public string ModChip => $"{ModCount} {_parent.Loc["offers.chip.modifiers"]}";

    /// <summary>
    /// Returns a mixed object list, allergen DTOs first and then up to two chips, which is why the
    /// capacity reserves two extra slots.
    /// </summary>
    public IReadOnlyList<object> Tags
    {
        get
        {
            if (!HasTags)
                return Array.Empty<object>();

            var tags = new List<object>(_item.AllergenTags.Count + 2);
            tags.AddRange(_item.AllergenTags);
            if (HasVariantChip)
                tags.Add(new CatalogItemChip(CatalogItemChipKind.Variants, VariantChip));
            if (HasModChip)
                tags.Add(new CatalogItemChip(CatalogItemChipKind.Modifiers, ModChip));
            return tags;
        }
    }

    public bool HasTags => HasAllergens || HasVariantChip || HasModChip;

    /// <summary>
    /// With variants, the item's own price is ignored: prices 4.50 and 6.00 give a range of the two
    /// formatted values, while equal prices give one value.
    /// </summary>
    public string PriceLabel
    {
        get
        {
            if (_item.Variants.Count > 0)
            {
                var min = _item.Variants.Min(v => v.Price);
                var max = _item.Variants.Max(v => v.Price);
                if (min != max)
                    return PriceFormatter.FormatPrice(min, _parent.Modules) + "–" + PriceFormatter.FormatPrice(max, _parent.Modules);
                return PriceFormatter.FormatPrice(min, _parent.Modules);
            }

            return PriceFormatter.FormatPrice(_item.Price, _parent.Modules);
        }
    }
    [RelayCommand]
    private void Add()
    {
        // Taps are ignored while the parent's items are stale, the parent is detached, or this row
        // is no longer in the parent's Items.
        if (_parent.AreItemsStale || _parent.IsDetached)
            return;
        if (!_parent.Items.Contains(this))
            return;
        // The manual-price check runs first, so such an item skips the customizer even when it has
        // variants or modifiers.
        if (OrderEntryViewModel.NeedsManualPrice(_item))
            _parent.OpenManualPrice(_item);
        else if (_item.Variants.Count > 0 || _item.Modifiers.Count > 0 || _item.ModifierGroups.Count > 0)
            _parent.OpenCustomizer(_item);
        else
            _parent.AddItem(_item);
    }
}
