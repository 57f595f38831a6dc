/*
 * Groups notification rules and roles with a flag for push transport readiness into one settings
 * record.
 */
using System.Collections.Generic;

namespace DraneTro.Contracts.Notifications;

public record NotificationSettingsDto(
    List<NotificationRuleDto> Rules,
    List<NotificationRoleDto> Roles,
    bool PushTransportReady
);
