/*
 * Immutable record pairing a role's identifier and name with an integer level.
 */
using System;

namespace DraneTro.Contracts.Notifications;

public record NotificationRoleDto(
    Guid Id,
    string Name,
    int Level
);
