using DraneTro.Contracts.Identity;

namespace DraneTro.Core.Services.Modules;

/// The last-known module settings and org facts for one organization — what a cold
/// open can show before fresh settings arrive. Never authoritative.
public sealed record ModuleSettingsSnapshot(
    List<ResolvedSettingDto> Settings,
    string? Currency,
    string? CountryCode,
    int? AdultAge = null);
