/*
 * Data shapes for stations: create and update requests carry a required name and description, and
 * responses add a Guid id.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Catalog;

public record CreateStationRequest(
    [Required] string Name,
    string Description);

public record UpdateStationRequest(
    [Required] string Name,
    string Description);

public record StationDto(
    Guid Id,
    string Name,
    string Description);
