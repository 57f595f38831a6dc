/*
 * Result of adding a user, pairing the user's data with an optional password.
 */
namespace DraneTro.Contracts.Identity;

public record AddUserResponse(UserDto User, string? Password);
