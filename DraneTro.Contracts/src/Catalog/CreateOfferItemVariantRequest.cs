using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Catalog;

/// <summary>
/// Запрос на создание вариации для продукта.
/// </summary>
public record CreateOfferItemVariantRequest(
    [Required]
    string Name,
    decimal Price,
    int DisplayOrder,
    Guid? MeasurementUnitId = null,
    decimal? MeasurementValue = null);
