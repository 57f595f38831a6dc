/*
 * Describes one decor item by Kind, position, size and angle; Id is a nullable Guid.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.TMS;

public record UpsertFloorDecorRequest(
    Guid? Id,
    [Required] string Kind,
    double X,
    double Y,
    double W,
    double H,
    double Angle);
