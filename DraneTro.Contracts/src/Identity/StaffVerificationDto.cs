/*
 * Immutable record pairing a user's Guid with their first name, last name and staff ID.
 */
using System;

namespace DraneTro.Contracts.Identity;

public record StaffVerificationDto(
    Guid UserId,
    string FirstName,
    string LastName,
    string StaffId);
