namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>Streckenabschnitt; Distanz in Metern, Dauer in Sekunden.</summary>
public record CourierRouteLegDto(
    double DistanceMeters,
    double DurationSeconds);
