namespace DraneTro.Core.Services.Modules;

/// <summary>
/// Keeps the last settings snapshot of the organization, so a cold start knows its modules offline.
/// </summary>
public interface IModuleSettingsCache
{
    ModuleSettingsSnapshot? Load();
    void Save(ModuleSettingsSnapshot snapshot);
}
