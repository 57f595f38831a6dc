using System.ComponentModel.DataAnnotations;

namespace DraneTro.Contracts.Common;

/// <summary>
/// Rules for an optional e-mail address, shared by the server validator and the web UI.
///
/// The format check and the domain check run in one call, in order, so a malformed
/// address never reaches the domain check.
/// </summary>
public static class EmailRules
{
    private static readonly EmailAddressAttribute Validator = new();

    /// <summary>
    /// Blank is valid — the address is optional. A value must be a well-formed,
    /// single e-mail address at a real domain: exactly one <c>@</c>, no folding
    /// whitespace, and a multi-character top-level domain.
    /// </summary>
    public static bool IsValid(string? email)
    {
        // Null, empty and all-whitespace input all count as valid, since the address is optional.
        if (string.IsNullOrWhiteSpace(email))
        {
            return true;
        }

        var trimmed = email.Trim();

        // Whitespace is rejected before the attribute runs. The checks short-circuit left to
        // right, so HasRealDomain only sees a value that passed the format check.
        return !trimmed.Any(char.IsWhiteSpace) && Validator.IsValid(trimmed) && HasRealDomain(trimmed);
    }

    /// <summary>
    /// Whether the domain (the text after the last <c>@</c>) names a plausible
    /// internet domain: a dot that is neither first nor last, and a top-level
    /// domain of at least two characters that holds a letter. Rejects single-label
    /// hosts such as <c>user@localhost</c> and numeric TLDs such as <c>user@host.12</c>,
    /// both of which <see cref="EmailAddressAttribute"/> alone accepts.
    /// </summary>
    private static bool HasRealDomain(string email)
    {
        var at = email.LastIndexOf('@');
        if (at < 0)
        {
            return false;
        }

        var host = email[(at + 1)..];
        var dot = host.LastIndexOf('.');
        // The dot at index 0 rejects "user@.com". The dot at the end rejects "user@host.", which
        // would leave an empty top-level domain.
        if (dot <= 0 || dot == host.Length - 1)
        {
            return false;
        }

        var tld = host[(dot + 1)..];

        return tld.Length >= 2 && tld.Any(char.IsLetter);
    }

    /// <summary>
    /// Trims the value for storage, mapping blank to <c>null</c>.
    /// </summary>
    public static string? Normalize(string? email)
    {
        return string.IsNullOrWhiteSpace(email) ? null : email.Trim();
    }
}
