using System.Text.Json;
using DraneTro.Contracts.Identity;

namespace DraneTro.Core.Services.WebHandoff;

/// <summary>
/// Native-login handoff into the webview: seeds localStorage with the native
/// session, theme and language.
/// </summary>
public static class WebSessionHandoff
{
    public const string SessionKey = "po_session";
    public const string ThemeKey = "theme";
    public const string LanguageKey = "language";

    /// <summary>
    /// Web defaults give camelCase property names, which is the shape the page reads from
    /// po_session.
    /// </summary>
    private static readonly JsonSerializerOptions WebJson = new(JsonSerializerDefaults.Web);

    // Shape persisted under po_session.
    private sealed record StoredSessionShape(
        UserDto User,
        string? Slug,
        string Token,
        string? RefreshToken,
        DateTime ExpiresAt);

    /// <summary>
    /// RefreshToken is always null, so the page only receives the access token and its expiry.
    /// </summary>
    public static string SessionJson(UserDto user, string? slug, string accessToken, DateTime expiresAt) =>
        JsonSerializer.Serialize(
            new StoredSessionShape(user, slug, accessToken, RefreshToken: null, expiresAt),
            WebJson);

    /// <summary>One evaluated script: persist the native session, theme and language; evaluates to 'ok'.</summary>
    public static string SeedScript(string sessionJson, bool isDark, string language) =>
        $"localStorage.setItem({Js(SessionKey)},{Js(sessionJson)});" +
        $"localStorage.setItem({Js(ThemeKey)},{Js(isDark ? "dark" : "light")});" +
        $"localStorage.setItem({Js(LanguageKey)},{Js(language)});'ok'";

    /// <summary>Routes that should receive native credentials instead of another sign-in.</summary>
    public static bool IsSignInRoute(string? path, string? slug)
    {
        // Surrounding whitespace and trailing slashes are removed, so "/login/" matches "/login".
        // An empty path or "/" matches no route.
        var normalized = (path ?? string.Empty).Trim().TrimEnd('/');
        if (normalized.Length == 0) return false;

        // Any path under /pin-login matches, while /login must match exactly.
        return normalized.StartsWith("/pin-login", StringComparison.OrdinalIgnoreCase) ||
               normalized.Equals("/login", StringComparison.OrdinalIgnoreCase) ||
               (!string.IsNullOrEmpty(slug) &&
                normalized.Equals("/" + Uri.EscapeDataString(slug), StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Unwraps a JSON-encoded string script result; other values are returned
    /// trimmed, and null stays null.
    /// </summary>
    public static string? ScriptResult(string? raw)
    {
        if (raw is null) return null;
        var trimmed = raw.Trim();
        // Only values wrapped in double quotes are treated as JSON strings. Numbers, null literals
        // and other values are returned as trimmed text.
        if (trimmed.Length < 2 || trimmed[0] != '"' || trimmed[^1] != '"')
            return trimmed;

        try
        {
            return JsonSerializer.Deserialize<string>(trimmed);
        }
        catch (JsonException)
        {
            // If the quoted text is not valid JSON, the outer quotes are stripped and no
            // unescaping is done.
            return trimmed.Trim('"');
        }
    }

    private static string Js(string value) => JsonSerializer.Serialize(value);
}
