using System;
using DraneTro.Contracts.Common;

namespace DraneTro.Contracts.Reports;

/// <summary>Stored category on an offer line disagrees with the item/variant's current category.</summary>
public record AlcoholOutdatedItemDto(
    Guid OfferItemId, string Name,
    AlcoholCategory Recorded, AlcoholCategory Current,
    int Quantity, decimal NetValue);
