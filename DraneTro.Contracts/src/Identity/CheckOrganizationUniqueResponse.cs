/*
 * Reports separately whether the name and the slug are each available.
 */
namespace DraneTro.Contracts.Identity;

public record CheckOrganizationUniqueResponse(bool NameAvailable, bool SlugAvailable);
