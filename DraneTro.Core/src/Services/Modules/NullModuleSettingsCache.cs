namespace DraneTro.Core.Services.Modules;

/// <summary>Default <see cref="IModuleSettingsCache"/> — remembers nothing, so a cold open shows nulls. Keeps the
/// seam safe for any host without each one implementing Load/Save.</summary>
public sealed class NullModuleSettingsCache : IModuleSettingsCache
{
    /// <summary>
    /// Always null, so callers must handle a cold open with no snapshot; Save discards its input,
    /// so Load never returns what was saved.
    /// </summary>
    public ModuleSettingsSnapshot? Load() => null;
    public void Save(ModuleSettingsSnapshot snapshot) { }
}
