namespace DraneTro.Core.ViewModels.OrderEntry;

/// <summary>
/// A seat-picker section in the Order Entry TableList: one Room's seats.
/// The ungrouped layout is one group with Room null and ShowHeader false.
/// </summary>
public sealed record TableRoomGroup(string? Room, IReadOnlyList<TableOption> Tables)
{
    /// <summary>
    /// False → the Room-header text collapses away; the section itself stays.
    /// </summary>
    public bool ShowHeader { get; init; }
}
