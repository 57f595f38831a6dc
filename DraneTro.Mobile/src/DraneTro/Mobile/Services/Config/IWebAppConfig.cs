namespace DraneTro.Mobile.Services.Config;

/// <summary>Origin configurado: no confundir con <see cref="DraneTro.Core.Client.IApiContext"/> ni el storelink validado.</summary>
public interface IWebAppConfig
{
    /// <summary>
    /// The base origin that the WebPages paths are added to.
    /// </summary>
    string WebAppUrl { get; }
}

/// <summary>
/// Paths that start with a slash, so they go straight onto WebAppUrl as long as it has no trailing
/// slash.
/// </summary>
public static class WebPages
{
    public const string Terms = "/terms";
    public const string Privacy = "/privacy";
}
