/*
 * Toggles whether alcohol strength is shown in the catalog. SetAsync writes the new value into
 * ModuleService first so bindings update at once, then upserts the organization setting, and
 * writes the old value back if the request fails or throws.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Core.Services.Modules;

namespace DraneTro.Core.ViewModels.Settings;

/// <summary>
/// Whether the alcohol strength figures are shown in the catalog. A failed save restores the
/// previous value.
/// </summary>
public partial class AlcoholStrengthSettingViewModel : ObservableObject
{
    private readonly ModuleService _modules;
    private readonly SettingsService _settings;

    [ObservableProperty] private bool _isSaving;
    [ObservableProperty] private string? _error;

    public AlcoholStrengthSettingViewModel(ModuleService modules, SettingsService settings)
    {
        _modules = modules;
        _settings = settings;
    }

    /// <summary>
    /// Mirrors the alcohol-categories module flag; this class raises no change for it on its own,
    /// so Refresh re-raises it.
    /// </summary>
    public bool IsVisible => _modules.IsAlcoholCategoriesEnabled;

    public bool IsOn => _modules.AlcoholStrengthInCatalogSetting;

    public async Task<bool> SetAsync(bool on)
    {
        // Only a save in progress rejects a call; passing the current value still sends a request.
        if (IsSaving) return false;
        IsSaving = true;
        Error = null;

        // Captured before the optimistic write so a failed save can restore it.
        var previous = IsOn;
        _modules.SetAlcoholStrengthInCatalog(on);
        OnPropertyChanged(nameof(IsOn));

        ApiResult<bool> result;
        // A thrown request counts as a failed save, so it is reverted and IsSaving cleared below.
        try
        {
            // The flag is sent as the lowercase string "true" or "false" under a fixed key.
            result = await _settings.UpsertOrganizationSettingAsync(new UpsertSettingRequest(
                "alcohol.strength.showInCatalog", on ? "true" : "false"));
        }
        catch (Exception ex) { result = ApiResult<bool>.Failure(ErrorCode.InternalError, ex.Message); }

        if (!result.IsSuccess)
        {
            _modules.SetAlcoholStrengthInCatalog(previous);
            OnPropertyChanged(nameof(IsOn));
            Error = result.ErrorMessage;
        }

        IsSaving = false;
        return result.IsSuccess;
    }

    /// <summary>
    /// Call after ModuleService state is reloaded so bindings read the current values.
    /// </summary>
    public void Refresh()
    {
        OnPropertyChanged(nameof(IsVisible));
        OnPropertyChanged(nameof(IsOn));
    }
}
