/*
 * Defines the app's configuration settings and a helper that resolves root-relative API paths
 * against the base URL.
 */
namespace DraneTro.Lib.Services;

public static class ConfigServiceExtensions
{
    /// <summary>
    /// For example, with BaseUrl "host/", "/v1/x" gives "host/v1/x"; blank input gives null, and
    /// any other value is returned unchanged.
    /// </summary>
    public static string? ApiUrl(this IConfigService config, string? url) =>
        string.IsNullOrWhiteSpace(url)
            ? null
            : url.StartsWith('/')
                ? config.BaseUrl.TrimEnd('/') + url
                : url;
}

public interface IConfigService
{
    public string BaseUrl { get; }
    public bool TrackHttpRequests { get; }
    public bool TrackMemory { get; }
}
