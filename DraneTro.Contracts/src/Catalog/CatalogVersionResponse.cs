namespace DraneTro.Contracts.Catalog;

/// <summary>
/// Katalogens ETag-version — räknas upp av backend vid varje katalogändring
/// (artikel, kategori, attribut, rabattregel). Poller mot detta endpoint
/// hämtar katalogen igen endast när versionen ändrats.
/// </summary>
public record CatalogVersionResponse(long Version);
