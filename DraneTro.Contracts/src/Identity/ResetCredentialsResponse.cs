/*
 * Returns the user's data together with a non-nullable temporary password.
 */
namespace DraneTro.Contracts.Identity;

public record ResetCredentialsResponse(UserDto User, string TemporaryPassword);
