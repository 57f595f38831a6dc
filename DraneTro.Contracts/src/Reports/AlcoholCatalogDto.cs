using System;
using System.Collections.Generic;
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Reports;

/// <summary>Alcohol category per menu-item id, for the offer items and the modifiers.</summary>
public record AlcoholCatalogDto(
    IReadOnlyDictionary<Guid, AlcoholCategory> OfferItems,
    IReadOnlyDictionary<Guid, AlcoholCategory> Modifiers);
