/*
 * Holds a required Name and a SortOrder that is 0 when omitted.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.TMS;

public record UpdateFloorPlanRequest(
    [Required] string Name,
    int SortOrder = 0);
