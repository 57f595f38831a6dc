namespace DraneTro.Core.Services.WebHandoff;

/// <summary>
/// Marks SPA loads that are hosted inside the DraneTro native shell. Web pages
/// switch to embedded chrome and report app-owned actions through dranetro-app://.
/// </summary>
public static class WebEmbedding
{
    public const string QueryKey = "embedded";
    public const string QueryValue = "app";
    public const string HostScheme = "dranetro-app";

    public static string HostEventUrl(HostEvent hostEvent) =>
        $"{HostScheme}://{hostEvent.ToString().ToLowerInvariant()}";

    public static bool TryParseHostEvent(string? url, out HostEvent hostEvent)
    {
        // hostEvent still gets a value on every false return because the out parameter must be
        // assigned.
        hostEvent = HostEvent.SessionEnded;

        if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) ||
            !string.Equals(uri.Scheme, HostScheme, StringComparison.OrdinalIgnoreCase))
            return false;

        // An empty or all-digit host must not parse as an enum member by number.
        if (uri.Host.All(char.IsDigit))
            return false;

        // IsDefined rejects names that parse but are not a single defined member.
        return Enum.TryParse(uri.Host, ignoreCase: true, out hostEvent) && Enum.IsDefined(hostEvent);
    }

    /// <summary>Embedded URL for a SPA navigation.</summary>
    public static string Url(string origin, string path) =>
        $"{origin.TrimEnd('/')}{path}{(path.Contains('?') ? '&' : '?')}{QueryKey}={QueryValue}";

    public static bool IsEmbedded(string? uri)
    {
        if (string.IsNullOrEmpty(uri)) return false;
        var query = uri.IndexOf('?');
        if (query < 0) return false;
        // The search for '#' starts after '?', so the fragment does not count as part of the
        // query.
        var fragment = uri.IndexOf('#', query);
        var queryString = fragment < 0
            ? uri[(query + 1)..]
            : uri[(query + 1)..fragment];
        foreach (var pair in queryString.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            var separator = pair.IndexOf('=');
            // A bare key with no '=' can never mark embedding.
            if (separator < 0) continue;
            // Keys and values are unescaped before comparing, so percent-encoded forms still
            // match.
            var key = Uri.UnescapeDataString(pair[..separator]);
            var value = Uri.UnescapeDataString(pair[(separator + 1)..]);
            if (string.Equals(key, QueryKey, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(value, QueryValue, StringComparison.OrdinalIgnoreCase))
                return true;
        }
        return false;
    }
}
