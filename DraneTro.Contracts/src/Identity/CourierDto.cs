/*
 * Immutable record of a courier's user id and name, defaulting to non-owner and available.
 */
namespace DraneTro.Contracts.Identity;

public record CourierDto(Guid UserId, string Name, bool IsOwner = false, bool IsAvailable = true);
