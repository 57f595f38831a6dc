/*
 * Table identity carrying its floor plan's identifier and name alongside its own.
 */
namespace DraneTro.Contracts.Public;

public record PublicTableDto(Guid Id, string Name, Guid FloorPlanId, string FloorPlanName);
