using System.Text.RegularExpressions;

namespace DraneTro.Contracts.Identity;

/// <summary>
/// Allowed-character rules for usernames, shared by every editor that collects one and by input validation.
/// Letters, digits and the characters <c>. _ % + -</c> are allowed; anything else (whitespace, <c>@</c>,
/// <c>#</c>, …) is stripped on sanitise and fails <see cref="IsValid"/>.
/// </summary>
public static class UserNameRules
{
    /// <summary>Regex character class source — exposed so UI patterns stay in sync.</summary>
    public const string AllowedCharacterPattern = @"^[A-Za-z0-9._%+-]$";

    /// <summary>Shared user-facing validation message for an invalid username.</summary>
    public const string ValidationMessage = "Username may contain only letters, digits and the characters . _ % + -";

    /// <summary>Whether <paramref name="c"/> may appear in a username.</summary>
    public static bool IsAllowed(char c)
        => char.IsAsciiLetterOrDigit(c) || c is '.' or '_' or '%' or '+' or '-';

    /// <summary>Whether <paramref name="value"/> is a usable username — non-empty and made up solely of allowed characters.</summary>
    public static bool IsValid(string? value)
        => !string.IsNullOrEmpty(value) && value.All(IsAllowed);

    /// <summary>
    /// Strips any character <b>not</b> in the allowed set from <paramref name="value"/>. Used by UI to keep
    /// the username field clean as the user types; empty/null input yields <see cref="string.Empty"/>.
    /// </summary>
    public static string Sanitize(string? value)
    {
        // Null and empty both give an empty string, so callers never get null back.
        if (string.IsNullOrEmpty(value)) return string.Empty;
        // Fast path: an already-valid value is returned as the same instance, with no allocation.
        if (value.All(IsAllowed)) return value;

        // Capacity is the input length, the upper bound, since characters are only removed.
        var sb = new System.Text.StringBuilder(value.Length);
        foreach (var c in value)
        {
            // Keeps the allowed characters in their original order; "a b@c" becomes "abc". A
            // result can be empty, such as for "@@", and empty fails IsValid.
            if (IsAllowed(c)) sb.Append(c);
        }
        return sb.ToString();
    }
}
