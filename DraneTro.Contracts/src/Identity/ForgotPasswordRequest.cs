/*
 * Forgot-password input; both the organization slug and the login are marked required for
 * validation.
 */
using System.ComponentModel.DataAnnotations;
using DraneTro.Contracts.Identity;

namespace DraneTro.Contracts.Identity;

public record ForgotPasswordRequest([Required] string OrganizationSlug, [Required] string? Login);
