using DraneTro.Contracts.Common;

namespace DraneTro.Core.Inventory;

/// <summary>
/// The alcohol class a product's name suggests, with the strength the name states, if any.
/// </summary>
public sealed record AlcoholSuggestion(AlcoholCategory Category, decimal? Percent);
