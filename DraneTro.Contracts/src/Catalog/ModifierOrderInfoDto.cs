namespace DraneTro.Contracts.Catalog;

/// <summary>
/// Информация о модификаторе для Ordering.
/// </summary>
public record ModifierOrderInfoDto(
    Guid ModifierId,
    string Name,
    Guid? TaxId,
    decimal? TaxRate);
