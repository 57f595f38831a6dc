namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>What a short status link resolves to: the order's status token.</summary>
public record PublicShortLinkDto(string Token);
