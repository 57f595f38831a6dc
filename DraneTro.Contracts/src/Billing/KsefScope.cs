namespace DraneTro.Contracts.Billing;

/// <summary>
/// DraneTro speaks KSeF, which is Poland's national e-invoice gateway. A country other than
/// Poland means the document must never be sent here.
/// </summary>
public static class KsefScope
{
    /// <summary>
    /// Compared after trimming and ignoring case, so " pl " counts as Poland; a null or blank
    /// country also counts as Poland.
    /// </summary>
    public const string Poland = "PL";

    /// <summary>True when the issuing country uses KSeF — a Polish address, or one we've not set.</summary>
    public static bool AppliesTo(string? countryCode) =>
        string.IsNullOrWhiteSpace(countryCode)
        || string.Equals(countryCode.Trim(), Poland, StringComparison.OrdinalIgnoreCase);
}
