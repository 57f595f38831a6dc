namespace DraneTro.Contracts.Common;

/// <summary>
/// Phone numbers for SMS delivery, normalised to E.164 with an explicit country code.
///
/// One shared rule for both sides, keeping the UI verdict and the queued value from
/// drifting apart.
/// </summary>
public static class SmsPhone
{
    /// <summary>Shortest plausible number once the country code is in.</summary>
    public const int MinDigits = 8;

    /// <summary>Longest a number may be once written in full — the E.164 ceiling.</summary>
    public const int MaxDigits = 15;

    /// <summary>
    /// The number in E.164 — <c>+</c> and the digits — or <c>null</c> when the text is
    /// not a usable phone number.
    ///
    /// A number must arrive with a leading country code, <c>+</c> or <c>00</c>: a bare local
    /// number is rejected rather than guessed at, because the same digits name a
    /// different phone in different countries. Spaces, dashes, dots and brackets are
    /// accepted only as punctuation.
    /// </summary>
    public static string? ToE164(string? raw)
    {
        if (string.IsNullOrWhiteSpace(raw))
        {
            return null;
        }

        var text = raw.Trim();
        int digitsStart;
        // "+48 123 456 789" starts with '+', so its digits begin at index 1.
        if (text.StartsWith('+'))
        {
            digitsStart = 1;
        }
        else if (text.StartsWith("00", StringComparison.Ordinal))
        {
            // The "00" form becomes "+" too: "0048123456789" gives "+48123456789".
            digitsStart = 2;
        }
        else
        {
            // A number with no international prefix is rejected, for example "123456789".
            return null;
        }

        // The digits are gathered on the stack.
        Span<char> digits = stackalloc char[MaxDigits];
        var count = 0;
        for (var i = digitsStart; i < text.Length; i++)
        {
            var c = text[i];
            if (char.IsAsciiDigit(c))
            {
                if (count == MaxDigits)
                {
                    return null;
                }
                digits[count++] = c;
                continue;
            }

            // Any other character, such as a letter or a second '+', rejects the whole number.
            if (c is not (' ' or '(' or ')' or '-' or '.'))
            {
                return null;
            }
        }

        // A country code never starts with 0, so "+0..." is rejected. A count of 0 falls below
        // MinDigits before digits[0] is read.
        if (count < MinDigits || count > MaxDigits || digits[0] == '0')
        {
            return null;
        }

        return "+" + new string(digits[..count]);
    }
}

/// <summary>
/// How many messages one SMS body becomes.
///
/// A segment holds 160 GSM-7 characters or 70 UCS-2 ones; anything longer is sent as
/// several concatenated parts. The count is what the send form tells the clerk before
/// they queue.
/// </summary>
public static class SmsSegmentCounter
{
    public const int Gsm7Single = 160;
    /// <summary>
    /// A multi-part message loses 7 septets per part to the concatenation header: 160 - 7 = 153.
    /// </summary>
    public const int Gsm7Multi = 153;
    public const int Ucs2Single = 70;
    /// <summary>
    /// For the same reason a UCS-2 part loses 3 characters: 70 - 3 = 67.
    /// </summary>
    public const int Ucs2Multi = 67;

    // GSM 03.38 basic character set. The accented letters ł and ą are NOT in it —
    // they force the whole message to UCS-2.
    private const string Gsm7Basic =
        "@£$¥èéùìòÇ\nØø\rÅåΔ_ΦΓΛΩΠΨΣΘΞÆæßÉ !\"#¤%&'()*+,-./0123456789:;<=>?" +
        "¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿abcdefghijklmnopqrstuvwxyz" +
        "äöñüà";

    // Extension table: two GSM-7 septets each.
    private const string Gsm7Extension = "^{}\\[~]|€\f";

    /// <summary>Whether every character fits the 7-bit GSM alphabet, extension included.</summary>
    public static bool IsGsm7(string text)
    {
        foreach (var c in text)
        {
            if (Gsm7Basic.IndexOf(c) < 0 && Gsm7Extension.IndexOf(c) < 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Messages the text occupies — 0 for an empty body.
    /// </summary>
    public static int Count(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return 0;
        }

        if (IsGsm7(text))
        {
            var septets = 0;
            foreach (var c in text)
            {
                // Extension characters such as '€' cost two septets, so 80 of them already fill
                // one 160-septet message.
                septets += Gsm7Extension.IndexOf(c) >= 0 ? 2 : 1;
            }

            // This is ceiling division. 161 septets gives (161 + 152) / 153 = 2 parts, and 307
            // septets gives 3.
            return septets <= Gsm7Single ? 1 : (septets + Gsm7Multi - 1) / Gsm7Multi;
        }

        // Length counts UTF-16 units, so a character outside the BMP counts as 2. For example, 71
        // characters gives (71 + 66) / 67 = 2 parts.
        return text.Length <= Ucs2Single ? 1 : (text.Length + Ucs2Multi - 1) / Ucs2Multi;
    }
}
