namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// The delivery-zone definition the organization uses.
/// </summary>
public enum DeliveryZoneKind
{
    /// <summary>
    /// PostalCodes is 0, the default zone kind.
    /// </summary>
    PostalCodes = 0,
    Radius = 1,
    Polygon = 2,
}
