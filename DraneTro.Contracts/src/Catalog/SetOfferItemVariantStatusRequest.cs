namespace DraneTro.Contracts.Catalog;

/// <summary>
/// Запрос на изменение статуса вариации для продукта.
/// </summary>
public record SetOfferItemVariantStatusRequest(
    OfferItemStatus Status);
