/*
 * Defines a request naming a device to enable offline sign-in, plus a single enabled flag.
 */
namespace DraneTro.Contracts.Identity;

public record EnableOfflineSignInRequest(string DeviceName);

public record OfflineSignInSelfDto(bool Enabled);
