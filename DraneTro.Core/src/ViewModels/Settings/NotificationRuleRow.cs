/*
 * Holds the editable state of one notification rule. Apply unpacks a NotificationRuleDto's channel
 * and audience flags into bindable booleans plus a role set, and ToRequest packs them back into an
 * UpdateNotificationRuleItem. The masks from the last Apply are kept so flags the booleans don't
 * cover survive the round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Notifications;

namespace DraneTro.Core.ViewModels.Settings;

/// <summary>
/// One event in the org's notification matrix. The event's shape lives in
/// <see cref="NotificationCatalog"/>.
/// </summary>
public partial class NotificationRuleRow : ObservableObject
{
    [ObservableProperty] private bool _isDefault;
    [ObservableProperty] private bool _inApp;
    [ObservableProperty] private bool _push;
    [ObservableProperty] private bool _toActor;
    [ObservableProperty] private bool _toSubject;
    [ObservableProperty] private bool _toRoles;

    // Channel / audience bits this client does not model — preserved verbatim on save.
    private NotificationChannel _storedChannels;
    private NotificationAudience _storedAudience;

    public NotificationRuleRow(NotificationRuleDto dto)
    {
        Event = dto.Event;
        Category = dto.Category;
        Priority = dto.Priority;
        Apply(dto);
    }

    public NotificationEvent Event { get; }
    public NotificationCategory Category { get; }
    public NotificationPriority Priority { get; }

    /// <summary>
    /// Enabled means at least one channel is on; OnInAppChanged and OnPushChanged raise its change.
    /// </summary>
    public bool IsEnabled => InApp || Push;

    public bool SupportsActor => NotificationCatalog.Shape(Event).Audiences.HasFlag(NotificationAudience.Actor);

    /// <summary>
    /// The roles that receive this event when <see cref="ToRoles"/> is on.
    /// </summary>
    public HashSet<Guid> RoleIds { get; } = new();

    partial void OnInAppChanged(bool value) => OnPropertyChanged(nameof(IsEnabled));

    partial void OnPushChanged(bool value) => OnPropertyChanged(nameof(IsEnabled));

    public void Apply(NotificationRuleDto dto)
    {
        _storedChannels = dto.Channels;
        _storedAudience = dto.Audience;

        // A disabled rule shows both channels off even if its mask has them: Channels = InApp|Push
        // with IsEnabled false gives InApp = Push = false, and ToRequest then clears both bits.
        var channels = dto.IsEnabled ? dto.Channels : NotificationChannel.None;
        IsDefault = dto.IsDefault;
        InApp = channels.HasFlag(NotificationChannel.InApp);
        Push = channels.HasFlag(NotificationChannel.Push);
        // Actor shows only when the event's catalog shape allows it, so for other events ToRequest
        // clears the Actor bit.
        ToActor = SupportsActor && dto.Audience.HasFlag(NotificationAudience.Actor);
        ToSubject = dto.Audience.HasFlag(NotificationAudience.Subject);
        ToRoles = dto.Audience.HasFlag(NotificationAudience.Roles);

        RoleIds.Clear();
        foreach (var id in dto.RoleIds) RoleIds.Add(id);
        // RoleIds stays the same set instance, so its change is raised by hand.
        OnPropertyChanged(nameof(RoleIds));
        OnPropertyChanged(nameof(SelectedRoleCount));
    }

    public bool HasRole(Guid roleId) => RoleIds.Contains(roleId);

    public int SelectedRoleCount => RoleIds.Count;

    public void ToggleRole(Guid roleId)
    {
        // Remove returns false when the id is absent, so one call adds or removes it; ToRoles then
        // turns off with the last role and on with any.
        if (!RoleIds.Remove(roleId)) RoleIds.Add(roleId);
        ToRoles = RoleIds.Count > 0;
        OnPropertyChanged(nameof(RoleIds));
        OnPropertyChanged(nameof(SelectedRoleCount));
    }

    public UpdateNotificationRuleItem ToRequest()
    {
        // Starting from the stored mask keeps unmodeled bits; each Merge sets or clears one
        // modeled flag.
        var channels = _storedChannels;
        channels = Merge(channels, NotificationChannel.InApp, InApp);
        channels = Merge(channels, NotificationChannel.Push, Push);

        var audience = _storedAudience;
        audience = Merge(audience, NotificationAudience.Actor, ToActor);
        audience = Merge(audience, NotificationAudience.Subject, ToSubject);
        audience = Merge(audience, NotificationAudience.Roles, ToRoles);

        return new UpdateNotificationRuleItem(Event, IsEnabled, channels, audience, RoleIds.ToList());
    }

    /// <summary>
    /// For example, mask InApp with flag Push and on true gives InApp|Push; mask InApp|Push with on
    /// false gives InApp.
    /// </summary>
    private static NotificationChannel Merge(NotificationChannel mask, NotificationChannel flag, bool on)
        => on ? mask | flag : mask & ~flag;

    private static NotificationAudience Merge(NotificationAudience mask, NotificationAudience flag, bool on)
        => on ? mask | flag : mask & ~flag;
}
