namespace DraneTro.Contracts.Common;

/// <summary>
/// Rules for a counterparty's tax number — the NIP (Numer Identyfikacji Podatkowej)
/// checksum, shared by the server validator and the web UI.
///
/// The checksum takes a 10-digit NIP's first nine digits, multiplies each by its
/// weight and sums, and the sum modulo 11 must equal the tenth digit. A number that
/// fails the check is usually a typo.
/// </summary>
public static class TaxIdRules
{
    /// <summary>The digits of a NIP: surrounding space trimmed, a leading "PL" and
    /// every non-digit dropped.</summary>
    public static string NormalizeNip(string nip)
    {
        if (string.IsNullOrWhiteSpace(nip))
        {
            return string.Empty;
        }

        // A leading "PL" is the Polish VAT code, not a digit run.
        var trimmed = nip.Trim();
        // "pl" is stripped too, because the comparison ignores case.
        if (trimmed.StartsWith("PL", StringComparison.OrdinalIgnoreCase))
        {
            trimmed = trimmed[2..];
        }

        // Only the leading "PL" is stripped before filtering. Other letters are dropped silently,
        // so "12A34" gives "1234".
        return new string(trimmed.Where(char.IsDigit).ToArray());
    }

    /// <summary>
    /// Whether a tax id is meant as a Polish NIP — no letters besides an optional
    /// "PL" prefix, and ten digits.
    /// </summary>
    public static bool LooksLikePolishNip(string? taxId)
    {
        if (string.IsNullOrWhiteSpace(taxId))
        {
            return false;
        }

        var trimmed = taxId.Trim();
        if (trimmed.StartsWith("PL", StringComparison.OrdinalIgnoreCase))
        {
            trimmed = trimmed[2..];
        }

        // A letter marks a foreign id, not Polish — Romanian VAT numbers begin RO.
        return !trimmed.Any(char.IsLetter) && NormalizeNip(trimmed).Length == 10;
    }

    /// <summary>
    /// Whether <paramref name="nip"/> is a well-formed NIP with a valid checksum.
    /// Accepts separators a buyer might have typed; rejects anything else.
    /// </summary>
    public static bool IsValidPolishNip(string? nip)
    {
        if (string.IsNullOrWhiteSpace(nip))
        {
            return false;
        }

        var trimmed = nip.Trim();
        if (trimmed.StartsWith("PL", StringComparison.OrdinalIgnoreCase))
        {
            trimmed = trimmed[2..];
        }

        // Only digits and the usual separators are acceptable; any letter means it
        // was never a NIP to begin with.
        if (trimmed.Any(c => !char.IsDigit(c) && c != '-' && c != ' '))
        {
            return false;
        }

        // The raw nip is passed in; NormalizeNip strips the "PL" again itself.
        var digits = NormalizeNip(nip);
        if (digits.Length != 10)
        {
            return false;
        }

        int[] weights = [6, 5, 7, 2, 3, 4, 5, 6, 7];
        var sum = weights.Select((w, i) => w * (digits[i] - '0')).Sum();

        // A sum whose remainder is 10 can never equal a single digit, so such numbers are always
        // invalid.
        return sum % 11 == digits[9] - '0';
    }
}
