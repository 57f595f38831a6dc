namespace DraneTro.Contracts.Order;

/// <summary>
/// Tab badge counts for the orders screen.
/// </summary>
public record OrderBadgeCountsDto(int Unclaimed, int WithRejectedItems);
