/*
 * Input for creating a table; if omitted, Guests, Shape and position fall back to 2, "square" and
 * (20, 20).
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.TMS;

public record CreateTableRequest(
    [Required] string Name,
    int Guests = 2,
    [Required] string Shape = "square",
    double X = 20,
    double Y = 20);
