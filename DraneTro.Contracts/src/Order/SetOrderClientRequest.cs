/*
 * Client assignment request where every value is optional, and an address id and free-text address
 * can both be sent.
 */
namespace DraneTro.Contracts.Order;

public record SetOrderClientRequest(Guid? ClientId = null, Guid? DeliveryAddressId = null, string? DeliveryAddress = null);
