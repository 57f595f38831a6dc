namespace DraneTro.Contracts.Inventory;

/// <summary>Parametres du moteur d'inventaire — globaux du tenant (defauts).</summary>
public record InventorySettingsDto(bool HideInsufficient, bool RestoreOnRefund, decimal? TargetFoodCostPercent = null);

/// <summary>
/// Mirrors InventorySettingsDto field for field, so keep both records in step when a setting is
/// added.
/// </summary>
public record UpdateInventorySettingsRequest(
    bool HideInsufficient,
    bool RestoreOnRefund,
    decimal? TargetFoodCostPercent = null);
