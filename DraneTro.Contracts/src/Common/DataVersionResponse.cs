namespace DraneTro.Contracts.Common;

/// <summary>
/// Carries the current data <see cref="Version"/>.
/// </summary>
public record DataVersionResponse(long Version);
