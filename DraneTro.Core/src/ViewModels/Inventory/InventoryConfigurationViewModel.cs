/*
 * Loads the inventory settings into observable properties and saves all three of them together on
 * every change. SaveAsync applies the new values to the properties first, so the UI changes at
 * once. It then sends them to the inventory settings service and also writes them as three
 * organization settings, all in parallel. If every write succeeds, the food cost target is pushed
 * into the module service. Otherwise the previous values are restored and the first error message
 * is shown. LoadAsync should run before any save, because each save also resends the current
 * values of the fields it does not change.
 */
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using DraneTro.Api.Services;
using DraneTro.Contracts.Common;
using DraneTro.Contracts.Identity;
using DraneTro.Contracts.Inventory;
using DraneTro.Core.Services.Modules;
using DraneTro.Core.Services.Profile;
namespace DraneTro.Core.ViewModels.Inventory;

/// <summary>
/// Configuração do módulo de inventário: motor, comportamento e alerta de food cost
/// (RFC v2 M6, 6.5 admin).
/// </summary>
public partial class InventoryConfigurationViewModel : ObservableObject
{
    /// <summary>
    /// These are the organization setting keys. Boolean values are stored as lowercase "true" or
    /// "false".
    /// </summary>
    public const string HideInsufficientKey = "inventory.hideInsufficient";
    public const string RestoreOnRefundKey = "inventory.restoreOnRefund";
    public const string TargetFoodCostPercentKey = "inventory.targetFoodCostPercent";

    private readonly InventorySettingsService _inventorySettings;
    private readonly SettingsService _settings;
    private readonly ModuleService _modules;
    private readonly IProfileService _profile;

    /// <summary>
    /// This starts as true, so the view shows a loading state before the first LoadAsync finishes.
    /// </summary>
    [ObservableProperty] private bool _isLoading = true;
    [ObservableProperty] private bool _isSaving;
    [ObservableProperty] private string? _error;

    /// <summary>Motor de disponibilidade (3.1 RFC v2): false = contagem/orientativo.</summary>
    [ObservableProperty] private bool _hideInsufficient;

    /// <summary>Devolve estoque ao cancelar/estornar o pedido (3.3 RFC v2).</summary>
    [ObservableProperty] private bool _restoreOnRefund;

    /// <summary>Alerta de food cost: meta em percent (3.7 RFC v2). null = desligado.</summary>
    [ObservableProperty] private decimal? _targetFoodCostPercent;

    public InventoryConfigurationViewModel(
        InventorySettingsService inventorySettings,
        SettingsService settings,
        ModuleService modules,
        IProfileService profile)
    {
        _inventorySettings = inventorySettings;
        _settings = settings;
        _modules = modules;
        _profile = profile;
    }

    public bool IsLoggedIn => _profile.IsLoggedIn;

    /// <summary>Visualizar a configuração de inventário (inventory.read ou manage).</summary>
    public bool CanView => _profile.HasPermission(Permission.ViewInventory) || CanManage;

    /// <summary>Alterar a configuração de inventário (inventory.manage).</summary>
    public bool CanManage => _profile.HasPermission(Permission.ManageProducts);

    public async Task LoadAsync()
    {
        IsLoading = true;
        Error = null;

        // On failure the properties keep their current values and only Error is set.
        var result = await _inventorySettings.GetAsync();
        if (result.IsSuccess && result.Data is { } settings)
        {
            HideInsufficient = settings.HideInsufficient;
            RestoreOnRefund = settings.RestoreOnRefund;
            TargetFoodCostPercent = settings.TargetFoodCostPercent;
        }
        else
        {
            Error = result.ErrorMessage;
        }

        IsLoading = false;
    }

    /// <summary>
    /// Each toggle passes the current values of the other two fields, so every save writes all
    /// three.
    /// </summary>
    public Task<bool> ToggleHideInsufficientAsync(bool value)
        => SaveAsync(value, RestoreOnRefund, TargetFoodCostPercent);

    public Task<bool> ToggleRestoreOnRefundAsync(bool value)
        => SaveAsync(HideInsufficient, value, TargetFoodCostPercent);

    /// <summary>
    /// Values outside the range from 0 (exclusive) to 100 become null, which turns the alert off.
    /// For example, 0 or 150 gives null, while 25.5 is kept.
    /// </summary>
    public Task<bool> SetTargetFoodCostPercentAsync(decimal? value)
        => SaveAsync(
            HideInsufficient,
            RestoreOnRefund,
            value is > 0 and <= 100 ? value : null);

    /// <summary>
    /// The current values are saved first so they can be restored if any write fails.
    /// </summary>
    private async Task<bool> SaveAsync(bool hideInsufficient, bool restoreOnRefund, decimal? targetFoodCostPercent)
    {
        var previousHide = HideInsufficient;
        var previousRestore = RestoreOnRefund;
        var previousTarget = TargetFoodCostPercent;

        // The new values are assigned before any await, so bindings update right away.
        HideInsufficient = hideInsufficient;
        RestoreOnRefund = restoreOnRefund;
        TargetFoodCostPercent = targetFoodCostPercent;

        IsSaving = true;
        Error = null;

        // The four requests are started without awaiting, so they run at the same time. The target
        // is written with the invariant culture, so 12.5 becomes "12.5" whatever the locale is.
        var inventoryTask = _inventorySettings.UpdateAsync(new UpdateInventorySettingsRequest(
            hideInsufficient, restoreOnRefund, targetFoodCostPercent));
        var hideTask = _settings.UpsertOrganizationSettingAsync(new UpsertSettingRequest(
            HideInsufficientKey, hideInsufficient.ToString().ToLowerInvariant()));
        var restoreTask = _settings.UpsertOrganizationSettingAsync(new UpsertSettingRequest(
            RestoreOnRefundKey, restoreOnRefund.ToString().ToLowerInvariant()));
        // String vazia limpa a meta pelas regras do upsert.
        var targetTask = _settings.UpsertOrganizationSettingAsync(new UpsertSettingRequest(
            TargetFoodCostPercentKey,
            targetFoodCostPercent?.ToString(CultureInfo.InvariantCulture) ?? string.Empty));

        // Result is only read after all four tasks have completed, so reading it does not block.
        await Task.WhenAll(inventoryTask, hideTask, restoreTask, targetTask);

        IsSaving = false;

        // The module service gets the new target only when all four writes succeed.
        if (inventoryTask.Result.IsSuccess && hideTask.Result.IsSuccess
            && restoreTask.Result.IsSuccess && targetTask.Result.IsSuccess)
        {
            // Aplica a meta na sessão.
            _modules.SetTargetFoodCostPercent(targetFoodCostPercent);
            return true;
        }

        // The error comes from the first failing call, checked in this order: inventory, hide,
        // restore, target.
        Error = inventoryTask.Result.ErrorMessage
                ?? hideTask.Result.ErrorMessage
                ?? restoreTask.Result.ErrorMessage
                ?? targetTask.Result.ErrorMessage;

        HideInsufficient = previousHide;
        RestoreOnRefund = previousRestore;
        TargetFoodCostPercent = previousTarget;

        return false;
    }
}
