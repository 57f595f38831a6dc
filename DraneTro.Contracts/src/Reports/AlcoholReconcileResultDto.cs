namespace DraneTro.Contracts.Reports;

// Carrier for the W-069 Conciliar command’s result (FR-021). Only the count that has a W-069
// wireframe expectation (“Conciliação recalculada. N ajustes incluídos.”); `AdjustmentsRecorded` is
// the orchestrator’s reading — it counts ONLY qualifying rows, never `Order.Lines` ones, because a
// recompute appends no duplicate.
public record AlcoholReconcileResultDto(int AdjustmentsRecorded);
