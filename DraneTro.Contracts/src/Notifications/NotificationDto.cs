/*
 * Carries one notification as an immutable record with value equality: identity, event, category,
 * priority and creation time are required, and order, item and navigation context are optional.
 */
using System;
using DraneTro.Contracts.Notifications;

namespace DraneTro.Contracts.Notifications;

/// <summary>
/// Trailing parameters default to null, so callers pass only the context that applies.
/// </summary>
public record NotificationDto(
    Guid Id,
    NotificationEvent Event,
    NotificationCategory Category,
    NotificationPriority Priority,
    DateTime CreatedAt,
    Guid? OrderId = null,
    Guid? OrderItemId = null,
    int? OrderNumber = null,
    string? ItemName = null,
    string? Detail = null,
    DateTime? ReadyByTime = null,
    Guid? EntityId = null,
    string? Route = null,
    string? Label = null
);
