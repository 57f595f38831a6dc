/*
 * Adapts a catalog modifier to IOrderLineModifier for the ordering code, passing every value
 * straight through from the wrapped ModifierDto.
 */
using System;
using DraneTro.Contracts.Catalog;
using DraneTro.Core.Ordering;

namespace DraneTro.Core.ViewModels.OrderEntry;

public sealed class CheckLineModifier : IOrderLineModifier
{
    private ModifierDto _modifier;
    public CheckLineModifier(ModifierDto modifier)
    {
        _modifier = modifier;
    }

    public Guid ModifierId => _modifier.Id;

    public string Name => _modifier.Name;

    public decimal PriceAdjustment => _modifier.Price;

    public bool IsPercent => _modifier.IsPercent;

    public bool ExcludeFromKitchen => _modifier.ExcludeFromKitchen;
}
