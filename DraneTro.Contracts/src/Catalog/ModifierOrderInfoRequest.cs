namespace DraneTro.Contracts.Catalog;

/// <summary>
/// Запрос информации о модификаторах для Ordering.
/// </summary>
public record ModifierOrderInfoRequest(
    List<Guid> ModifierIds,
    Guid OrganizationId);
