/*
 * Reports a single whole number of seconds until expiry.
 */
namespace DraneTro.Contracts.OnlineOrdering;

public record LoyaltyCodeSentDto(int ExpiresInSeconds);
