namespace DraneTro.Contracts.Common;

public static partial class PhoneNormalizer
{
    /// <summary>
    /// The digits of <paramref name="phone"/>, cut to the last <see cref="SignificantDigits"/> so a
    /// country code or trunk prefix drops away; null when there are no digits.
    /// </summary>
    public static string? Normalize(string? phone)
    {
        if (string.IsNullOrWhiteSpace(phone))
        {
            return null;
        }
        var digits = new string(phone.Where(char.IsAsciiDigit).ToArray());
        if (digits.Length == 0)
        {
            return null;
        }
        return digits.Length > SignificantDigits ? digits[^SignificantDigits..] : digits;
    }
}
