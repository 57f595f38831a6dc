/*
 * Carries only the new quantity for an existing order item.
 */
namespace DraneTro.Contracts.Order;

public record UpdateOrderItemQuantityRequest(int Quantity);
