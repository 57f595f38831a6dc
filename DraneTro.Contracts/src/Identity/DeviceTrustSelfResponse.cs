/*
 * Immutable record holding a device's trust flag, granted permissions and restricted-mask status.
 */
namespace DraneTro.Contracts.Identity;

public record DeviceTrustSelfResponse(bool Trusted, long GrantedPermissions, bool RestrictedMaskNonEmpty);
