/*
 * Carries a demo client's id and names, with email and phone optional.
 */
namespace DraneTro.Contracts.Identity;

public record DemoClientDto(Guid Id, string FirstName, string LastName, string? Email, string? Phone);
