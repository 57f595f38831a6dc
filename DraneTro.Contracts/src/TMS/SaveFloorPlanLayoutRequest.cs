/*
 * Pairs a list of table entries with a list of decor entries; neither list is marked required.
 */
namespace DraneTro.Contracts.TMS;

public record SaveFloorPlanLayoutRequest(
    List<UpsertFloorTableRequest> Tables,
    List<UpsertFloorDecorRequest> Decors);
