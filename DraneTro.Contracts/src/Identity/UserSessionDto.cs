/*
 * Immutable record describing one user session, with organization and user details, Jti, creation,
 * expiry and revocation times, and an active flag.
 */
using System;

namespace DraneTro.Contracts.Identity;

public record UserSessionDto(
    Guid Id,
    Guid OrganizationId,
    string? OrganizationSlug,
    Guid UserId,
    string? UserEmail,
    string? UserName,
    string? StaffId,
    string? Jti,
    DateTime CreatedAt,
    DateTime ExpiresAt,
    DateTime? RevokedAt,
    bool IsActive);
