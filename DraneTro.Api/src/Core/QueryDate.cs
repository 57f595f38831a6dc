/*
 * Formats a DateTime as a UTC round-trip ISO string escaped for use in a URL query.
 */
namespace DraneTro.Api.Core;

public static class QueryDate
{
    public static string Iso(DateTime value)
        => Uri.EscapeDataString(value.ToUniversalTime().ToString("O"));
}
