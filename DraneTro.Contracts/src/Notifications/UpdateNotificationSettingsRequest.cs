/*
 * Records carry a list of notification rule updates.
 */
using System.Collections.Generic;

namespace DraneTro.Contracts.Notifications;

public record UpdateNotificationSettingsRequest(List<UpdateNotificationRuleItem> Rules);

/// <summary>
/// Each item sets one event's enabled state, channels, audience and role IDs.
/// </summary>
public record UpdateNotificationRuleItem(
    NotificationEvent Event,
    bool IsEnabled,
    NotificationChannel Channels,
    NotificationAudience Audience,
    List<Guid> RoleIds);
