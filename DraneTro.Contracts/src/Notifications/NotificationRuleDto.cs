/*
 * Immutable record holding one event's notification rule: whether it is enabled, its channels,
 * audience and targeted role identifiers.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Contracts.Notifications;

public record NotificationRuleDto(
    NotificationEvent Event,
    NotificationCategory Category,
    NotificationPriority Priority,
    bool IsEnabled,
    NotificationChannel Channels,
    NotificationAudience Audience,
    List<Guid> RoleIds,
    bool IsDefault
);
