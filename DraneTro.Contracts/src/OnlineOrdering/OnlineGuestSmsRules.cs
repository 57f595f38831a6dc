namespace DraneTro.Contracts.OnlineOrdering;

/// <summary>
/// Guest-SMS rules shared by the server, which decides whether a status change
/// sends a text, and the guest pages, which decide whether to offer the
/// confirmation checkbox at all.
/// </summary>
public static class OnlineGuestSmsRules
{
    /// <summary>
    /// The limit applies to the trimmed name, so surrounding spaces don't count. For example, "
    /// Pizza2Go " trims to 8 characters and passes, while a 12-character name fails even with no
    /// spaces. A name made only of digits, such as "12345", fails because at least one ASCII letter
    /// is required.
    /// </summary>
    public const int MaxSenderNameLength = 11;

    /// <summary>The SMS settings, or defaults with sending turned off when none are set.</summary>
    public static OnlineSmsSettingsDto Of(OnlineOrderingSettingsDto settings)
        => settings?.Sms ?? new OnlineSmsSettingsDto(false, true, true, true, true, false, null);

    /// <summary>The sender name's rules. An empty name is accepted; otherwise the
    /// trimmed name must be at most <see cref="MaxSenderNameLength"/> characters,
    /// only ASCII letters and digits, and contain at least one letter.</summary>
    public static bool IsValidSenderName(string name)
        => string.IsNullOrWhiteSpace(name)
           || (name.Trim() is { Length: <= MaxSenderNameLength } n
               && n.All(char.IsAsciiLetterOrDigit)
               && n.Any(char.IsAsciiLetter));

    /// <summary>"May we text you?": something would actually be sent.</summary>
    public static bool IsOffered(OnlineSmsSettingsDto sms, int smsPerMonth)
        => smsPerMonth > 0 && sms.Enabled
           && (sms.Accepted || sms.Ready || sms.OutForDelivery || sms.Rejected || sms.NotCollected);

    /// <summary>Whether a status change sends a text.</summary>
    public static bool SendsFor(
        OnlineSmsSettingsDto sms, OnlineOrderState state, OnlineFulfillment fulfillment) => sms.Enabled
        && state switch
        {
            OnlineOrderState.Accepted => sms.Accepted,
            OnlineOrderState.Ready => sms.Ready && fulfillment == OnlineFulfillment.Pickup,
            OnlineOrderState.OutForDelivery => sms.OutForDelivery,
            OnlineOrderState.Rejected => sms.Rejected,
            OnlineOrderState.NotCollected => sms.NotCollected,
            _ => false,
        };

    /// <summary>The billing period, which is the UTC calendar month.</summary>
    public static string MonthOf(DateTime utc) => utc.ToString("yyyy-MM", System.Globalization.CultureInfo.InvariantCulture);
}
