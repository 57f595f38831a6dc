/*
 * Approval payload: a required secret key and the granted permissions as a 64-bit value.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

public record ApproveDeviceTrustRequest(
    [Required] string SecretKey,
    long GrantedPermissions);
