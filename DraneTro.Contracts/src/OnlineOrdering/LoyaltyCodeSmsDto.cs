namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Envelope with an outcome code for a loyalty login-code request sent by SMS.
/// </summary>
public record LoyaltyCodeSmsDto(LoyaltyCodeSmsOutcome Outcome);
