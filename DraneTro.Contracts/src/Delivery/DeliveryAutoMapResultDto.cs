namespace DraneTro.Contracts.Delivery;

/// <summary>
/// Result of one run of the connection's auto-mapping matcher. `Mapped` counts mappings touched
/// in this run; `StillUnmapped` is what's left for manual review.
/// </summary>
public record DeliveryAutoMapResultDto(int Mapped, int StillUnmapped);
