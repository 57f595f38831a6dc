using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Request body for creating a back-office-assisted online order
/// (TDD §16.A.1) via
/// <c>POST /api/tills/{tillId}/online-orders</c>. The shape mirrors the
/// kiosk (<see cref="KioskOrderDto"/>): the till lists the menu items the
/// customer asks for, the server resolves fulfilment (delivery requires a
/// resolved zone address, pickup does not), fixed fees, cash payment and the
/// customer linkage — by silent match on the carried phone (§10.2), attach to
/// an existing customer, or inline create. The till provides no GPS position,
/// so the delivery area is carried as a covering-zone hint (validated
/// server-side).
/// </summary>
/// <param name="Fulfillment">Delivery or pickup, fixed at order start (§2.3).</param>
/// <param name="Customer">Who the order belongs to — phone, existing id or inline create block.</param>
/// <param name="Address">The delivery address (required for delivery) or its link to the customer book.</param>
/// <param name="Payment">Cash, or leave at the terminal — the back-office-assisted orderer's choices (§16.A.1).</param>
/// <param name="DeliveryZone">The covering zone's name — the server validates it covers the address's position.</param>
public record TillOnlineOrderDto(
    OnlineFulfillment Fulfillment,
    OnlineCustomerDto Customer,
    OnlineDeliveryAddressDto Address,
    OnlinePaymentChoice Payment = OnlinePaymentChoice.Cash,
    string? DeliveryZone = null);
