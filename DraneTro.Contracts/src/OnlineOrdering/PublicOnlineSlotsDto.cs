namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// The bookable capacity behind the per-store time picker.
/// </summary>
/// <param name="WindowState">Whether ordering is open on this window.</param>
/// <param name="AsapAvailable">Whether "as soon as possible" deliveries are being taken now at all.</param>
/// <param name="Slots">The ordered slot grid — one list for the whole store.</param>
public record PublicOnlineSlotsDto(
    OnlineOrderWindowState WindowState,
    bool AsapAvailable,
    IReadOnlyList<PublicSlotDto> Slots);
