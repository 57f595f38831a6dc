namespace DraneTro.Contracts.Identity;

/// <summary>
/// DTO para representar una mesa del demo en una organización.
/// </summary>
public record DemoTableDto(
    Guid TableId,
    string Name,
    string FloorPlanName);
