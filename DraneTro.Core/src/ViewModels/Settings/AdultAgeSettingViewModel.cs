using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Core;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Core.Services.Modules;

namespace DraneTro.Core.ViewModels.Settings;

/// <summary>
/// Drives the Settings adult-age picklist. The selection persists the organization's
/// <c>AdultAge</c> and mirrors into <see cref="ModuleService.AdultAge"/> for immediate
/// local reads; a failed save restores the previous value. The label is owned by
/// <see cref="AdultAgePolicy"/>.
/// </summary>
public partial class AdultAgeSettingViewModel : ObservableObject
{
    private readonly ModuleService _modules;
    private readonly OrganizationService _organizations;

    [ObservableProperty] private bool _isSaving;
    [ObservableProperty] private string? _error;

    public AdultAgeSettingViewModel(ModuleService modules, OrganizationService organizations)
    {
        _modules = modules;
        _organizations = organizations;
    }

    public IReadOnlyList<int> Choices => AdultAgePolicy.Choices;

    public int Selected => _modules.AdultAge;

    public static string LabelFor(int age) => AdultAgePolicy.Label(age);

    public string SelectedLabel => LabelFor(Selected);

    public async Task<bool> SelectAsync(int age)
    {
        // Rejects re-entry while a save is pending, a no-op pick of the current age, and any age
        // AdultAgePolicy does not accept; each returns false without touching state.
        if (IsSaving || age == Selected || !AdultAgePolicy.IsValid(age)) return false;
        IsSaving = true;
        Error = null;

        // Captured before the optimistic write, so a failed save can put back exactly what was
        // shown.
        var previous = Selected;
        // Applied locally before the server call so local reads see the new age at once; the
        // failure branch below undoes it.
        _modules.SetAdultAge(age);
        NotifySelected();

        ApiResult<OrganizationDto> result;
        // A thrown request counts as a failed save, so it is reverted and IsSaving cleared below.
        try { result = await _organizations.UpdateAdultAgeAsync(age); }
        catch (Exception ex) { result = ApiResult<OrganizationDto>.Failure(ErrorCode.InternalError, ex.Message); }
        if (!result.IsSuccess)
        {
            _modules.SetAdultAge(previous);
            NotifySelected();
            Error = result.ErrorMessage;
        }

        // Cleared on both paths, so a failed save still lets the user pick again.
        IsSaving = false;
        return result.IsSuccess;
    }

    /// <summary>
    /// Re-raises Selected and SelectedLabel when ModuleService changed the age outside this view
    /// model.
    /// </summary>
    public void Refresh() => NotifySelected();

    private void NotifySelected()
    {
        OnPropertyChanged(nameof(Selected));
        OnPropertyChanged(nameof(SelectedLabel));
    }
}
