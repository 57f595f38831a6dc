using System;

namespace DraneTro.Contracts.Inventory;

/// <summary>One candidate of the product matching engine.</summary>
public record ProductMatchDto(Guid ProductId, string ProductName, decimal Score, string MatchedOn, bool UnitCompatible);
