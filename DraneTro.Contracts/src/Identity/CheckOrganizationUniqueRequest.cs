/*
 * Pairs an organization name and slug in one immutable request record.
 */
namespace DraneTro.Contracts.Identity;

public record CheckOrganizationUniqueRequest(string Name, string Slug);
