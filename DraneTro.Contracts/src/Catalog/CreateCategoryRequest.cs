using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Catalog;

/// <param name="Name">Kategorins namn</param>
/// <param name="Description">Beskrivning av kategorin</param>
/// <param name="ImageUrl">URL till kategoribild</param>
/// <param name="Color">Hex-färgkod för kategorifliesen, t.ex. "#FF5733"</param>
public record CreateCategoryRequest(
    [Required] string Name,
    string? Description,
    string? ImageUrl,
    string? Color = null);
