/*
 * Availability-check result: an overall sufficiency flag plus per-product shortfall details.
 */
namespace DraneTro.Contracts.Inventory;

public record AvailabilityCheckResultDto(
    bool IsSufficient,
    IReadOnlyList<ProductShortfallDto> Shortfalls);
