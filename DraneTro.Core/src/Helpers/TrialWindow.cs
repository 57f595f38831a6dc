using DraneTro.Contracts.Identity;

namespace DraneTro.Core.Helpers;

/// <summary>
/// Works out an organisation's trial state from its plan, accepted terms and expiry date.
/// </summary>
public static class TrialWindow
{
    /// <summary>Length of a trial in days when no expiry is stored.</summary>
    public const int TrialDays = 14;

    /// <summary>The last days of a trial, counted as its warning window.</summary>
    public const int WarningDays = 3;

    /// <summary>
    /// With no stored expiry, a trial created on the 1st ends on the 15th at the same time of day.
    /// </summary>
    public static DateTime EndsAt(OrganizationDto org) => org.SubscriptionExpiresAt ?? org.CreatedAt.AddDays(TrialDays);

    /// <summary>The day a trial lapses, as stored: midday UTC rather than midnight.</summary>
    public static DateTime StoredExpiryFor(DateOnly day) => day.ToDateTime(new TimeOnly(12, 0), DateTimeKind.Utc);

    /// <summary>True for any plan other than the free one.</summary>
    public static bool IsPaid(OrganizationDto org) => !string.Equals(org.SubscriptionPlan, "free", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Only dates are compared, so the time of day on either side never changes the count.
    /// </summary>
    public static int DaysRemaining(OrganizationDto org, DateTime today) => (EndsAt(org).Date - today.Date).Days;

    /// <summary>True when the organisation never accepted a version of the terms.</summary>
    public static bool PredatesTrialPolicy(OrganizationDto org) => string.IsNullOrEmpty(org.AcceptedTermsVersion);

    public static TrialState State(OrganizationDto org, DateTime today)
    {
        // Checked first, so paid organisations never reach expiry checks, even with a past expiry
        // date.
        if (IsPaid(org)) return TrialState.Paid;

        // Organisations without accepted terms get no trial state at all.
        if (PredatesTrialPolicy(org)) return TrialState.None;

        var remaining = DaysRemaining(org, today);

        // The end day itself is zero remaining, which still counts as a warning, not expiry.
        if (remaining < 0) return TrialState.Expired;
        // From three days left down to the last day, so the warning window lasts four calendar
        // days.
        if (remaining <= WarningDays) return TrialState.Warning;

        return TrialState.Running;
    }
}
