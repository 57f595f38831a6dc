/*
 * Update payload for an allergen; name and abbreviation are required, and colour may be omitted.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Catalog;

public record UpdateAllergenRequest(
    [Required] string Name,
    [Required] string Abbreviation,
    string? Color = null);
