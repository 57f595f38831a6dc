/*
 * Bundles a token string, its expiry time and a card name.
 */
namespace DraneTro.Contracts.OnlineOrdering;

public record LoyaltyVerifiedDto(string Token, DateTime ExpiresAt, string CardName);
