/*
 * Subscription payloads: SubscriptionDto reports an organization's enabled modules, user and
 * device limits, and AI-translation and SMS usage, while UpsertSubscriptionRequest sets the
 * limits.
 */
using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Identity;

public record SubscriptionDto(
    Guid OrganizationId,
    Module EnabledModules,
    int? MaxUsers,
    int? MaxDevices,
    int MaxAiTranslatedChars,
    int AiTranslatedCharsUsage,
    DateTime? AiTranslatorUsageLastResetDate,
    DateTime CreatedAt,
    DateTime? UpdatedAt,
    int SmsPerMonth = 0,
    int SmsSegmentsThisMonth = 0);

/// <summary>
/// Usage counters and timestamps are absent here, and a null SmsPerMonth passes the Range check,
/// which only bounds supplied values from 0 to 1,000,000.
/// </summary>
public record UpsertSubscriptionRequest(
    [Required] Module EnabledModules,
    int? MaxUsers,
    int? MaxDevices,
    int MaxAiTranslatedChars,
    [Range(0, 1_000_000)] int? SmsPerMonth = null);
