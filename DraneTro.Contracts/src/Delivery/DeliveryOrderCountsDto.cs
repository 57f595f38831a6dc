namespace DraneTro.Contracts.Delivery;

/// <summary>Badge counts for the Online orders sidebar item — three order state buckets.</summary>
public record DeliveryOrderCountsDto(int AwaitingAcceptance, int InProgress, int Failed);
