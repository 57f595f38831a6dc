/*
 * Carries a new allergen's required name and abbreviation, with an optional colour.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Catalog;

public record CreateAllergenRequest(
    [Required] string Name,
    [Required] string Abbreviation,
    string? Color = null);
