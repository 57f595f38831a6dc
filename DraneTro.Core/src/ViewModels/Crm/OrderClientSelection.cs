/*
 * Holds the client picked for an order, with card, addresses and optional delivery check and fee,
 * and derives the chosen address, its text and the out-of-zone flag.
 */
using DraneTro.Contracts.Order;
using DraneTro.Contracts.CRM;
using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Core.Ordering;

namespace DraneTro.Core.ViewModels.Crm;

/// <summary>
/// Результат выбора клиента для заказа.
/// </summary>
public record OrderClientSelection(
    Guid ClientId,
    string DisplayName,
    string? Phone,
    DiscountCardDto? Card,
    IReadOnlyList<DraneTro.Contracts.CRM.ClientAddressDto> Addresses,
    Guid? AddressId = null,
    string? TaxId = null,
    DeliveryCheckDto? ZoneCheck = null,
    TillDeliveryFee? Fee = null)
{
    /// <summary>
    /// Looks up the first address whose Id equals AddressId; yields null when nothing matches.
    /// </summary>
    public DraneTro.Contracts.CRM.ClientAddressDto? Address =>
        Addresses.FirstOrDefault(a => a.Id == AddressId);

    /// <summary>
    /// Null when no address matched; otherwise ClientPickerViewModel formats it.
    /// </summary>
    public string? AddressText => Address is null ? null : ClientPickerViewModel.FormatAddress(Address);

    /// <summary>
    /// Without a zone check this is false, so only an explicit OutsideArea status flags the order.
    /// </summary>
    public bool IsOutsideDeliveryZone => ZoneCheck?.Status == DeliveryCheckStatus.OutsideArea;
}
