/*
 * Carries one required list of Guid ids, kept in the order given.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.TMS;

public record ReorderFloorPlansRequest(
    [Required] List<Guid> OrderedIds);
