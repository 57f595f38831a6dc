using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Public;
using DraneTro.Core.Services.Modules;

namespace DraneTro.Core.ViewModels.Settings;

/// <summary>Whether the order-from-your-table menu (public/menu) shows the items flagged adult-only to a guest whose age has not been confirmed — qrmenu.show.adult.</summary>
public partial class QrMenuAdultItemsSettingViewModel : ObservableObject
{
    private readonly ModuleService _modules;
    private readonly SettingsService _settings;

    [ObservableProperty] private bool _isSaving;

    [ObservableProperty] private string? _error;

    public QrMenuAdultItemsSettingViewModel(ModuleService modules, SettingsService settings)
    {
        _modules = modules;
        _settings = settings;
    }

    /// <summary>On or off — read from the module facade.</summary>
    public bool IsOn => _modules.QrMenuShowAdultItems;

    public int AdultAge => _modules.AdultAge;

    /// <summary>Reverts the flip when the organization update fails.</summary>
    public async Task<bool> SetAsync(bool on)
    {
        // Refuses overlapping saves so the remembered previous value cannot be overwritten
        // mid-flight.
        if (IsSaving) return false;
        IsSaving = true;
        Error = null;
        var previous = IsOn;
        // The switch is applied before the request so the toggle responds at once; the block below
        // undoes it on failure.
        _modules.SetShowAdultItems(PublicMenuChannel.QrMenu, on);
        OnPropertyChanged(nameof(IsOn));
        ApiResult<bool> saved;
        // A thrown request counts as a failed save, so it is reverted and IsSaving cleared below.
        try { saved = await _settings.UpsertOrganizationSettingAsync(new UpsertSettingRequest("qrmenu.show.adult", on ? "true" : "false")); }
        catch (Exception ex) { saved = ApiResult<bool>.Failure(ErrorCode.InternalError, ex.Message); }
        if (!saved.IsSuccess)
        {
            // Restores the value read before the flip, not the negation of the request, so a
            // repeated same value stays consistent.
            _modules.SetShowAdultItems(PublicMenuChannel.QrMenu, previous);
            OnPropertyChanged(nameof(IsOn));
            Error = saved.ErrorMessage;
        }
        IsSaving = false;
        return saved.IsSuccess;
    }
}
