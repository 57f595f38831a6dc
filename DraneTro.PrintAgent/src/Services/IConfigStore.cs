/*
 * Declares loading, saving, checking and clearing the agent's settings, stored at ConfigFilePath.
 */
using DraneTro.PrintAgent.Models;

namespace DraneTro.PrintAgent.Services;

public interface IConfigStore
{
    string ConfigFilePath { get; }

    AgentSettings Load();

    void Save(AgentSettings settings);

    bool IsConfigured();

    void Clear();
}
