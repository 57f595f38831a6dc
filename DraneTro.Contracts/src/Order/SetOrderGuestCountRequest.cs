/*
 * Carries a nullable guest count, so null stays distinct from zero, with no range enforced.
 */
namespace DraneTro.Contracts.Order;

public record SetOrderGuestCountRequest(int? GuestCount);
