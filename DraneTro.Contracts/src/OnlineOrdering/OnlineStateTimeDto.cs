namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Timing of a store's online state.
///
/// PausedMinutes — how long the branch has been continuously paused. BusyMinutes — how long
/// the branch has been continuously in BUSY.
/// </summary>
public record OnlineStateTimeDto(int PausedMinutes, int BusyMinutes);
