/*
 * Carries a refresh token, its organization slug and an optional target organization slug.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

public record RefreshTokenRequest(
    [Required] string OrganizationSlug,
    [Required] string RefreshToken,
    string? TargetOrganizationSlug = null);
