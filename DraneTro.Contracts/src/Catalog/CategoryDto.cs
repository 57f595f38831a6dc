namespace DraneTro.Contracts.Catalog;

/// <param name="Id">Unikt kategori-ID</param>
/// <param name="Name">Kategorins namn</param>
/// <param name="Description">Beskrivning</param>
/// <param name="DisplayOrder">Visningsordning (lägre nummer visas först)</param>
/// <param name="IsActive">Aktiv flagga</param>
/// <param name="ImageUrl">URL till kategoribild</param>
/// <param name="Color">Hex-färgkod för kategorifliesen, t.ex. "#FF5733"</param>
/// <param name="Attributes">Bitmask av attribut som automatiskt gäller för alla artiklar i kategorin (ärvs vid uppslag)</param>
/// <param name="CreatedAt">När kategorin skapades</param>
public record CategoryDto(
    Guid Id,
    string Name,
    string? Description,
    int DisplayOrder,
    bool IsActive,
    string? ImageUrl,
    string? Color,
    long Attributes,
    DateTime CreatedAt);
