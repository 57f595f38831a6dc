using DraneTro.Contracts.OnlineOrdering;
using DraneTro.Core.ViewModels.Crm;

namespace DraneTro.Core.Ordering;

/// <summary>
/// The till's delivery fee, chosen from the <b>zone the customer's address
/// checked into</b> and added as a proper order line on the till's open sheet:
/// the line prints on the kitchen ticket, lands on the receipt, and is
/// discountable. <b>The guest never decides the amount</b> — the zone's fee
/// is applied here, by the cashier who chose the zone.
///
/// Pure selection lives here; the line itself is built by the ordering flow.
/// </summary>
public sealed record TillDeliveryFee(
    Guid ModifierId,
    string Name,
    bool ExcludeFromKitchen,
    bool IsDiscountable,
    DeliveryZoneDto Zone)
{
    /// <summary>The zone's fee on the given subtotal.</summary>
    public decimal AmountFor(decimal subtotal) => OnlineOrderingRules.DeliveryFee(Zone, subtotal);

    /// <summary>
    /// The option the conditional fee line presents: the chosen courier zone's
    /// fee, or <c>null</c> when there is nothing to stack (no fee line, or an
    /// address that checked into no zone — the cashier takes another
    /// address).
    /// </summary>
    public static TillDeliveryFee? For(DeliveryCheckDto? check, Contracts.Catalog.ModifierDto? feeLine)
    {
        // With no fee line configured there is nothing to attach a zone fee to, whatever the zone
        // check says.
        if (feeLine is null) return null;

        var zone = OnlineOrderingRules.ZoneOf(check);
        return zone is null ? null : new TillDeliveryFee(feeLine.Id, feeLine.Name, feeLine.ExcludeFromKitchen,
            feeLine.IsDiscountable, zone);
    }
}

/// <summary>
/// The till's mapping onto the contracts whose rules stay server-side: an
/// order <see cref="Contracts.Order.OrderType"/> onto the subset the online
/// rules speak (serve / kitchen-only carry no fulfillment). The courier
/// tender defaults to cash.
/// </summary>
public static class TillOnlineGuest
{
    public static TillOnlineOrderDto? For(Contracts.Order.OrderType sentAs, OrderClientSelection? client,
        OnlinePaymentChoice? courierTender = null)
    {
        // Order types with no fulfillment, such as serve or kitchen-only, produce no online
        // details at all.
        var fulfillment = Contracts.Order.OrderTypeRules.FulfillmentOf(sentAs);
        if (fulfillment is null) return null;

        // A missing phone is sent as an empty string, not null.
        var customer = client is null ? null : new OnlineCustomerDto(client.DisplayName, client.Phone ?? string.Empty, null);

        // pickup — the customer just picks up, the till has recorded them
        if (fulfillment == OnlineFulfillment.Pickup)
        {
            // Pickup always records cash and carries no address or zone. Pickup without a customer
            // yields nothing.
            return customer is null
                ? null
                : new TillOnlineOrderDto(OnlineFulfillment.Pickup, customer, null, OnlinePaymentChoice.Cash, null);
        }

        // a courier order with no customer needs an explicitly chosen tender
        if (customer is null && courierTender is null) return null;

        // A courier order with no address still goes through, with a null address.
        var address = client?.Address;
        var checkedZone = client?.ZoneCheck;
        // A courier order can lack a customer only when a tender was passed in. The earlier guard
        // stops it otherwise.
        return new TillOnlineOrderDto(
            OnlineFulfillment.Delivery,
            customer,
            address is null
                ? null
                : new OnlineDeliveryAddressDto(
                    address.Street, address.HouseNumber, address.Flat,
                    address.PostalCode ?? string.Empty, address.City ?? string.Empty,
                    // the whole curated instructions string, capped at 300 characters
                    ClientPickerViewModel.InstructionsOf(address.EntryInfo, address.Notes) is { Length: > 0 } instructions
                        ? instructions[..Math.Min(instructions.Length, 300)]
                        : null),
            courierTender ?? OnlinePaymentChoice.Cash,
            // the zone the address checked into
            DeliveryZone: checkedZone?.Status == DeliveryCheckStatus.InZone ? checkedZone.ZoneName : null);
    }
}

/// <summary>
/// Error keys for paying an order at the till: an order already paid through
/// the online queue, or one with rejected items.
/// </summary>
public static class TillPayErrors
{
    /// <summary>Error code → shared i18n key.</summary>
    public static string? KeyFor(Contracts.Common.ErrorCode code) => code switch
    {
        Contracts.Common.ErrorCode.OnlineOrderPaidInQueue => PaidInQueueKey,
        Contracts.Common.ErrorCode.OrderHasRejectedItems => RejectedItemsKey,
        _ => null
    };

    /// <summary>
    /// These keys are shared i18n keys, so renaming one breaks the message lookup.
    /// </summary>
    public const string PaidInQueueKey = "onlineOrder.error.code.OnlineOrderPaidInQueue";
    public const string RejectedItemsKey = "orders.pay.rejectedItems";

    /// <summary>
    /// Whether the order carries rejected items — the cashier's cue that the
    /// sheet was trimmed.
    /// </summary>
    public static bool HasRejectedItems(Contracts.Order.OrderDto? order)
        => order?.Items?.Any(i => i.Status == Contracts.Order.OrderItemStatus.Rejected) == true;
}
