/*
 * Identifies a user by name and email; neither field has validation attributes.
 */
namespace DraneTro.Contracts.Identity;

public record DeleteUserRequest(string UserName, string Email);
