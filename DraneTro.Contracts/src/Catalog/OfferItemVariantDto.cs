namespace DraneTro.Contracts.Catalog;

/// <summary>
/// Вариация для продукта.
/// </summary>
public record OfferItemVariantDto(
    Guid Id,
    Guid OfferItemId,
    string Name,
    decimal Price,
    int DisplayOrder,
    bool IsAvailable,
    OfferItemStatus Status,
    Guid? MeasurementUnitId,
    decimal? MeasurementValue,
    bool IsStockAvailable = true);
