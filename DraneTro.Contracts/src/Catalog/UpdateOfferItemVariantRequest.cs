using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Catalog;

/// <summary>
/// Запрос на обновление вариации для продукта.
/// </summary>
public record UpdateOfferItemVariantRequest(
    [Required]
    string Name,
    decimal Price,
    int DisplayOrder,
    Guid? MeasurementUnitId = null,
    decimal? MeasurementValue = null);
