/*
 * Immutable record carrying an allergen's id, name, abbreviation and display colour.
 */
namespace DraneTro.Contracts.Catalog;

public record AllergenDto(Guid Id, string Name, string Abbreviation, string Color);
