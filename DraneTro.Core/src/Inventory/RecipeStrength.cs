using DraneTro.Contracts.Common;
using DraneTro.Contracts.Inventory;

namespace DraneTro.Core.Inventory;

/// <summary>A dish's resolved alcohol strength. It holds the percentage, the liquid volume that
/// percentage is based on, the alcoholic items that could not be measured, and the class the
/// percentage decides.</summary>
/// <param name="Percent">the dish's alcohol in percent; <c>null</c> when none of it could be measured</param>
/// <param name="LiquidMl">the liquid volume the figure is based on, in millilitres; <c>0</c> without one</param>
/// <param name="Unmeasured">the alcoholic items whose share of the liquid could not be measured, by name</param>
/// <param name="ByStrength">the class the measured percentage decides, or <c>null</c> when none resolves</param>
public sealed record RecipeStrength(decimal? Percent, decimal LiquidMl, IReadOnlyList<string> Unmeasured, AlcoholCategory? ByStrength);

/// <summary>A dish whose alcohol class does not match its recipe strength. It carries the class the
/// recipe suggests. This is advisory only; only the operator changes the class.</summary>
/// <param name="TargetType">what the mismatch concerns — a product or a group</param>
/// <param name="Id">the flagged target</param>
/// <param name="Name">its name, for display</param>
/// <param name="Current">its current class</param>
/// <param name="Suggested">the class the recipe suggests</param>
public sealed record DishAlcoholMismatch(RecipeTargetType TargetType, Guid Id, string Name, AlcoholCategory? Current, AlcoholCategory Suggested);
