/*
 * Describes one table entry: position has no default, W, H and Angle default to 0, and Id may be
 * null.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.TMS;

public record UpsertFloorTableRequest(
    Guid? Id,
    [Required] string Name,
    int Guests,
    [Required] string Shape,
    double X,
    double Y,
    double W = 0,
    double H = 0,
    double Angle = 0);
