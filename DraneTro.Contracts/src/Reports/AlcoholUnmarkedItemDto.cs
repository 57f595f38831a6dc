using System;

namespace DraneTro.Contracts.Reports;

/// <summary>A sold alcohol line whose category is not known.</summary>
public record AlcoholUnmarkedItemDto(Guid OfferItemId, string Name, int Quantity, decimal NetValue);
