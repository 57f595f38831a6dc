using DraneTro.Lib.Services;
using DraneTro.PrintAgent.Models;
using DraneTro.PrintAgent.Services;

namespace DraneTro.Mobile.Infrastructure.Services.Printing;

/// <summary>
/// The print agent's settings when this device is the agent: the link comes from the device's
/// <see cref="PrintAgentRoleSettings"/> and the server from the app's own configuration. The agent
/// counts as configured only while the role is serving the queue.
/// </summary>
public sealed class MobileAgentConfigStore : IConfigStore
{
    private readonly IPrintAgentRoleSettingsStore _role;
    private readonly IConfigService _config;

    public MobileAgentConfigStore(IPrintAgentRoleSettingsStore role, IConfigService config)
    {
        _role = role;
        _config = config;
    }

    /// <summary>Where the settings live, for the agent's log.</summary>
    public string ConfigFilePath => "device settings (print agent role)";

    public AgentSettings Load()
    {
        var role = _role.Load();
        return new AgentSettings
        {
            BackendUrl = _config.BaseUrl,
            ServerInput = _config.BaseUrl,
            AgentKey = role.IsServingQueue ? role.AgentKey! : string.Empty,
            DeviceId = role.DeviceId,
            DeviceName = role.DeviceName ?? string.Empty,
        };
    }

    public void Save(AgentSettings settings) =>
        _role.Save(_role.Load() with
        {
            AgentKey = settings.AgentKey,
            DeviceId = settings.DeviceId,
            DeviceName = settings.DeviceName,
        });

    public bool IsConfigured() => _role.Load().IsServingQueue;

    /// <summary>Forgets the agent link (the server deregistered it); the switch stays as it was.</summary>
    public void Clear() => _role.Save(_role.Load() with { AgentKey = null, DeviceId = Guid.Empty });
}
