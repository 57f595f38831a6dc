/*
 * Returns fixed settings: a server address, a web app address, HTTP request tracking switched on
 * and memory tracking switched off.
 */
using DraneTro.Lib.Services;

namespace DraneTro.Mobile.Services.Config;

// The built-in addresses the app connects to.
public class ConfigService : IConfigService, IWebAppConfig
{
    private const string ServerAddress = "http://dranetro.example:5000";

    public string? BaseUrl => ServerAddress;

    public string? WebAppUrl => "https://dranetro.example";

    public bool TrackHttpRequests => true;
    
    public bool TrackMemory => false;
}
