namespace DraneTro.Core.Formatting;

/// <summary>
/// Phone-number entry: dialing characters survive as the caller typed them, a
/// single + may lead, and every country with a mask in <see cref="Countries"/>
/// gets its placeholder and formatting.
/// </summary>
public static class PhoneInput
{
    private static bool IsSeparator(char c) =>
        c is ' ' or '(' or ')' or '-' or '.';

    /// The country's mask with its <c>#</c> slots filled by 1, 2, 3 … in turn,
    /// falling back to a generic placeholder for a country without a known mask.
    public static string Placeholder(string? countryCode)
    {
        var mask = Countries.GetPhoneMask(countryCode);
        if (mask is null)
            return "+00 000 000 000";

        var digit = 1;
        return new string(mask
            .Select(c =>
            {
                if (c != '#')
                    return c;
                // The slot count cycles through 0–9, so the tenth slot shows 0.
                var value = (char)('0' + digit % 10);
                digit++;
                return value;
            })
            .ToArray());
    }

    public static string Sanitize(string? value)
    {
        if (string.IsNullOrEmpty(value))
            return string.Empty;

        var builder = new System.Text.StringBuilder();
        var plusInserted = false;

        foreach (var c in value)
        {
            if (char.IsAsciiDigit(c) || IsSeparator(c))
            {
                builder.Append(c);
            }
            else if (c == '+' && !plusInserted && builder.ToString().Trim().Length == 0)
            {
                builder.Append(c);
                plusInserted = true;
            }
        }

        // Leading spaces are dropped so the + check above treats " +48" like "+48".
        return builder.ToString().TrimStart();
    }

    /// True when the value contains a character not accepted by phone input.
    public static bool HasRejectedCharacters(string? value) =>
        !string.IsNullOrEmpty(value) &&
        value.Any(c => !char.IsAsciiDigit(c) && !IsSeparator(c) && c != '+');

    /// Placeholder separators fill in once enough digits are present, so
    /// typing reads naturally without the caller counting characters.
    public static string Format(string? value, string? countryCode)
    {
        if (string.IsNullOrWhiteSpace(value))
            return string.Empty;

        var mask = Countries.GetPhoneMask(countryCode);
        var digits = new string(value.Where(char.IsAsciiDigit).ToArray());
        if (mask is null || digits.Length == 0)
            return value.Trim();

        var maskDigits = mask.Count(c => c == '#');
        var wasPlusPrefixed = value.TrimStart().StartsWith('+') || digits.StartsWith("00");
        if (digits.StartsWith("00"))
            digits = digits[2..];

        var strippedDialCode = false;
        var dialCode = Countries.GetDialCode(countryCode)?.TrimStart('+');
        var trunk = Countries.GetTrunkPrefix(countryCode);
        if (Countries.GetSubscriberLength(countryCode) is { } subscriberLength)
        {
            // A number typed with its dial code and exactly one subscriber's worth of digits loses
            // the code; for a trunk-holding mask the trunk goes back on so the mask lines up. GB
            // "447911123456" becomes "07911123456".
            if (dialCode is not null && digits.Length == dialCode.Length + subscriberLength && digits.StartsWith(dialCode))
            {
                digits = digits[dialCode.Length..];
                strippedDialCode = true;
                if (trunk.Length > 0 && maskDigits > subscriberLength)
                    digits = trunk + digits;
            }
            else if (trunk.Length > 0 && maskDigits == subscriberLength && digits.Length == trunk.Length + subscriberLength && digits.StartsWith(trunk))
            {
                digits = digits[trunk.Length..];
            }
        }
        // An international number whose dial code is not this country's is not forced into the
        // national mask.
        if (wasPlusPrefixed && !strippedDialCode)
            return value.Trim();
        // More digits than slots cannot be masked faithfully, so the trimmed input comes back
        // unchanged.
        if (digits.Length > maskDigits)
            return value.Trim();

        var formatted = new System.Text.StringBuilder();
        var digitIndex = 0;
        foreach (var slot in mask)
        {
            if (slot != '#')
            {
                // A separator is written only when a digit follows, so partial input never ends in
                // a dangling space or dash.
                if (digitIndex < digits.Length)
                    formatted.Append(slot);
                continue;
            }

            if (digitIndex >= digits.Length)
                break;
            formatted.Append(digits[digitIndex++]);
        }

        return formatted.ToString();
    }

    /// <summary>
    /// The number with its dialing country spelled out: a national number gets
    /// the country's dial code, with its trunk prefix dropped, and a number that
    /// already carries the dial code gets a leading +. A number starting with +
    /// or 00, or one for a country without a known format, is left as typed.
    /// </summary>
    public static string? WithDialCode(string? value, string? countryCode)
    {
        if (string.IsNullOrWhiteSpace(value))
            return null;

        var trimmed = value.Trim();
        var digits = new string(trimmed.Where(char.IsAsciiDigit).ToArray());
        if (digits.Length == 0)
            return trimmed;

        // 00 is an equivalent international prefix.
        if (trimmed.StartsWith('+') || digits.StartsWith("00"))
            return trimmed;

        var dialCode = Countries.GetDialCode(countryCode);
        if (dialCode is null)
            return trimmed;

        var trunk = Countries.GetTrunkPrefix(countryCode);
        // The trunk is dropped before the dial code is added, so FR "0612345678" becomes "+33
        // 612345678".
        var subscriberDigits = trunk.Length > 0 && digits.StartsWith(trunk) ? digits[trunk.Length..] : digits;
        // A number that is nothing but the trunk is returned as typed.
        if (subscriberDigits.Length == 0)
            return trimmed;

        var normalizedDialDigits = dialCode.TrimStart('+');
        // Digits that already begin with the dial code and are long enough to hold a full
        // subscriber number only get a leading +, rather than the code a second time.
        if (subscriberDigits.StartsWith(normalizedDialDigits) &&
            Countries.GetSubscriberLength(countryCode) is { } subscriberLength &&
            subscriberDigits.Length >= normalizedDialDigits.Length + subscriberLength)
            return "+" + subscriberDigits;

        return $"{dialCode} {subscriberDigits}";
    }
}
