namespace DraneTro.Contracts.Identity;

/// <summary>
/// Trusted Device permissions update.
/// </summary>
public record UpdateDeviceTrustRequest(long GrantedPermissions);
