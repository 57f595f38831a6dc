/*
 * Reset input that requires a token, an organization id and a new password; Username is optional
 * and defaults to null.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

public record ResetPasswordRequest(
    [Required] string Token,
    [Required] Guid OrganizationId,
    [Required] string NewPassword,
    string? Username = null);
